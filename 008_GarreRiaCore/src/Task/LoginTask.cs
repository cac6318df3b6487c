/*
 * Logs a user in, first with credentials stored in User.ini next to the executable and, if that
 * fails or the file is missing, through a login window. The work runs on a background STA thread
 * while the caller blocks on a reset event until the thread publishes its result. Each attempt
 * posts a JSON request, parses the reply with the login parser and, on success, builds a
 * LoginDataInfo carrying the server's SID and user name. Only credentials accepted through the
 * window are written back to User.ini, with the password AES-encrypted.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows;
using GarreRia.Core.Model;
using GarreRia.Core.Window;
using GarreRia.Core.Communication;
using GarreRia.Core.Utility;
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Interface;
using GarreRia.Core.Communication.DataParser;

namespace GarreRia.Core.Task
{
    internal class LoginTask:Interface.ITask
    {
        /// <summary>
        /// Reset by Login before the thread starts, so an earlier Set cannot release the wait;
        /// ThreadProc sets it after storing _result.
        /// </summary>
        private readonly ManualResetEvent _event = new ManualResetEvent(false);
        private LoginDataInfo _result;
        private string _defaultUserId = string.Empty;
        /// <summary>
        /// Stays true unless login from User.ini succeeds; Login uses it to decide whether to write
        /// the file.
        /// </summary>
        private bool _manualFlag=false;

        #region ITask Members

        public object Execute(object parameter)
        {
            // The parameter must be a string or null, or the cast throws; it only pre-fills the
            // login window.
            _defaultUserId = (string) parameter;
           return Login();
        }

        #endregion

        #region member function

      private LoginDataInfo Login()
        {
            _result = null;
            _manualFlag = true;
            Thread loginThread = new Thread(new ParameterizedThreadStart(ThreadProc));
            loginThread.IsBackground = true;
            // WPF needs an STA thread to show LoginWindow and MessageBox.
            loginThread.SetApartmentState(ApartmentState.STA);
            _event.Reset();
            loginThread.Start();
            // There is no timeout, so the caller stays blocked for the whole dialog.
            WaitHandle.WaitAny(new WaitHandle[] { _event });
            // Writing back only when the window was used keeps a successful file login from
            // rewriting the same values.
            if (_result!=null && _manualFlag)
            {
                WriteIniFile();
            }
            return _result;
        }

      private void ThreadProc(object parameter)
        {
            string iniFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "User.ini");
            LoginDataInfo result = null;
            bool bFlag = false;
            // A missing file skips straight to the window with bFlag still false.
            if (File.Exists(iniFilePath))
            {
                //账号
                string userId = Helper.ReadIniFileContent("User", "UserId", iniFilePath);
                //解密后的密码
                string password = Helper.GetAesDecryptPassword(Helper.ReadIniFileContent("User", "Password", iniFilePath));
                //账号类型
                string strUserType = Helper.ReadIniFileContent("User", "UserType", iniFilePath);

                LoginDataInfo loginDataInfo = new LoginDataInfo()
                {
                    UserId = userId,
                    Password = password,
                    UserType = strUserType == "Platform" ? UserType.UserTypePlatform : UserType.UserTypeADDomain
                };

                string errorMessage;
                // The error text is dropped here, so a failed stored login falls through to the
                // window without a message.
                bFlag = CheckLoginDataInfo(loginDataInfo, out result, out errorMessage);

                if (bFlag)
                {
                    _manualFlag = false;
                }
            }

            //自动登录失败，再弹出登录框登录
            if (!bFlag)
            {
                LoginWindow loginWindow = new LoginWindow(_defaultUserId);
                bool? retValue = loginWindow.ShowDialog();
                // A null or false dialog result means the user cancelled; result stays null and
                // Login returns null.
                if (retValue != null && (bool)retValue)
                {
                    var loginDataInfo = loginWindow.GetLoginInfo();
                    string errorMessage;
                    bFlag = CheckLoginDataInfo(loginDataInfo, out result, out errorMessage);
                    if (!bFlag)
                    {
                        MessageBox.Show(errorMessage);
                    }
                }
            }

            // Assigned before Set so Login reads the final value after waking.
            _result = result;
            _event.Set();
        }

        private object ConvertToLoginRequestInfo(LoginDataInfo loginDataInfo)
        {
            string userId = loginDataInfo.UserId;
            var loginType = string.Empty;
            // AD domain is sent as "2" and platform as "1"; any other enum value leaves loginType
            // empty.
            switch (loginDataInfo.UserType)
            {
                case UserType.UserTypeADDomain:
                    loginType = "2";
                    break;
                case UserType.UserTypePlatform:
                    loginType = "1";
                    break;

            }

            return new LoginRequestInfo(userId, loginDataInfo.Password, loginType);
        }


        //更新User.ini
        private void WriteIniFile()
        {
            if (_result!=null)
            {
                string iniFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "User.ini");
                // An empty file is created first so the ini writes have a target.
                if (!File.Exists(iniFilePath))
                {
                    FileStream fs1 = new FileStream(iniFilePath, FileMode.Create, FileAccess.ReadWrite);
                    fs1.Close();
                }

                if (File.Exists(iniFilePath))
                {
                    //userId
                    string userId = _result.UserId;
                    Helper.WriteIniFileContent("User", "UserId", userId, iniFilePath);
                    //password
                    string encryptPass = Helper.GetAesEncryptPassword(_result.Password);
                    Helper.WriteIniFileContent("User", "Password", encryptPass, iniFilePath);
                    //userType
                    string loginType = _result.UserType==UserType.UserTypePlatform ? "Platform" : "ADDomain";
                    Helper.WriteIniFileContent("User", "UserType", loginType, iniFilePath);
                }
            }
        }

        //检查合法性
        private bool CheckLoginDataInfo(LoginDataInfo loginDataInfo, out LoginDataInfo result, out string errorMessage)
        {
            errorMessage = "";
            result = null;
            // A null input fails with an empty error message.
            if (loginDataInfo==null)
            {
                return false;
            }
            bool bRet = false;
            var loginRequestInfo = ConvertToLoginRequestInfo(loginDataInfo);

            string jsonRequestMsg = Helper.SerializeToJsonString(loginRequestInfo);
            
            string response;
            HttpClient httpClient = new HttpClient();


            // When the post fails, the response text becomes the error message shown to the user.
            if (httpClient.DoPost("http://debug-portal.example:8001/auth/uweb/login", jsonRequestMsg, out response))
            {
               IDataParser dataParser = Communication.DataParser.DataParserFactory.CreateDataParser(DataParserType.DataParserTypeLogin);
               if (dataParser!=null)
               {
                    // The cast throws if the parser returns another type.
                    LogResponseInfo loginResponseInfo = (LogResponseInfo)dataParser.ParseResponseString(response);
                   
                   if (loginResponseInfo!=null)
                   {
                    //登录失败
                       if (loginResponseInfo.IsErrorResponse())
                       {
                        errorMessage = loginResponseInfo.ErrMsg;
                       }
                       else
                       {
                           // Keeps the submitted credentials and adds the SID and name from the
                           // response data.
                           result = new LoginDataInfo
                           {
                               UserId = loginDataInfo.UserId,
                               Password = loginDataInfo.Password,
                               UserType = loginDataInfo.UserType,
                               SID = loginResponseInfo.Data.Sid,
                               UserName = loginResponseInfo.Data.Name
                           };
                           bRet = true;
                       }
                   }
               }
            }
            else
            {
             //可能请求超时
                errorMessage = response;
            }
            // True only when a parsed response was not an error; any other path leaves result
            // null.
            return bRet;
        }

        #endregion
    }
}
