/*
 * Logs a user in, first with credentials saved in User.ini next to the executable and, if that
 * file is absent or its credentials are rejected, through a login window. Execute stores the
 * default user id and calls Login, which starts a background STA thread running ThreadProc and
 * blocks on a ManualResetEvent until that thread publishes its result. Every credential set goes
 * through CheckLoginDataInfo, which posts it as JSON to the server and builds a result holding the
 * returned SID and name. Only a successful login entered in the window is saved back to User.ini
 * by WriteIniFile.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows;
using ObvaTo.Core.Communication;
using ObvaTo.Core.Communication.Data;
using ObvaTo.Core.Communication.DataParser;
using ObvaTo.Core.Interface;
using ObvaTo.Core.Model;
using ObvaTo.Core.Utility;
using ObvaTo.Core.Window;

namespace ObvaTo.Core.Task
{
    internal class LoginTask : ITask
    {
        /// <summary>
        /// Set by ThreadProc once _result is assigned; Login resets it before each start so an
        /// earlier Set cannot release the wait early.
        /// </summary>
        private readonly ManualResetEvent _event = new ManualResetEvent(false);
        private string _defaultUserId = string.Empty;
        private LoginDataInfo _result;
        /// <summary>
        /// True when the credentials came from the window; Login sets it, and ThreadProc clears it
        /// when the User.ini login succeeds, so only window logins are saved.
        /// </summary>
        private bool _manualFlag;
        /// <summary>
        /// The parameter must be a string or null, since any other type makes the cast throw; the
        /// return value is a LoginDataInfo, or null when login fails or is cancelled.
        /// </summary>
        public object Execute(object parameter)
        {
            _defaultUserId = (string) parameter;
            return Login();
        }


        private LoginDataInfo Login()
        {
            _result = null;
            _manualFlag = true;
            // WPF windows need an STA thread, and a background thread does not keep the process
            // alive.
            var thread = new Thread(ThreadProc) {IsBackground = true};
            thread.SetApartmentState(ApartmentState.STA);
            _event.Reset();
            thread.Start();
            // Waits with no timeout until ThreadProc sets the event.
            WaitHandle.WaitAny(new WaitHandle[] {_event});
            if (_result != null&&_manualFlag)
            {
                WriteIniFile();
            }

            return _result;
        }

        private void ThreadProc(object parameter)
        {
            //先读取ini文件中的信息，确定是否能登录
            var iniFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "User.ini");
            
            LoginDataInfo resultLoginDataInfo = null;
            var isDone = false;
            if (File.Exists(iniFilePath))
            {
                var userId = Helper.ReadIniFileContent("User", "UserId",iniFilePath);
                // The password is kept encrypted in the file and decrypted here before use.
                var password = Helper.GetAesDecryptPassword(Helper.ReadIniFileContent("User", "Password",iniFilePath));
                var userType = Helper.ReadIniFileContent("User", "UserType",iniFilePath);
                var iniLogin= new LoginDataInfo
                {
                    UserId = userId,
                    Password = password,
                    UserType = userType == "Platform" ? UserType.UserTypePlatform : UserType.UserTypeADDomain,
                };
                var isDone1 = CheckLoginDataInfo(iniLogin,
                    out resultLoginDataInfo,
                    out var errorMessage);
                // On failure the error message is discarded and control falls through to the login
                // window.
                if (isDone1)
                {
                    isDone = true;
                    _manualFlag = false;
                }
            }

            if (!isDone)
            {
                var loginWindow = new LoginWindow(_defaultUserId);
                var dialogResult = loginWindow.ShowDialog();
            
                // ShowDialog returns a nullable bool; cancelling leaves resultLoginDataInfo null,
                // so Login returns null.
                if (dialogResult != null && dialogResult.Value)
                {
                    var loginDataInfo = loginWindow.GetLoginInfo();
                    isDone = CheckLoginDataInfo(loginDataInfo,
                        out resultLoginDataInfo,
                        out var errorMessage);
                    if (!isDone)
                    {
                        // Only one attempt is made: after the message the window is not reopened
                        // and the task returns null.
                        MessageBox.Show(errorMessage);
                    }
                }
             }

            // Assigned before Set so Login reads the finished value after waking.
            _result = resultLoginDataInfo;
            _event.Set();
        }



        /// <summary>
        /// The type code sent is "2" for AD domain and "1" for platform; any other type leaves it
        /// empty.
        /// </summary>
        private object ConvertToLoginRequestInfo(LoginDataInfo loginDataInfo)
        {
            var userName = loginDataInfo.UserId;
            var userType = string.Empty;

            switch (loginDataInfo.UserType)
            {
                case UserType.UserTypeADDomain:
                    userType = "2";
                    break;
                case UserType.UserTypePlatform:
                    userType = "1";
                    break;
                default:
                    break;
            }

            return new LoginRequestInfo(userName, loginDataInfo.Password, userType);
        }

        private void WriteIniFile()
        {
            if (_result != null)
            {
                //保存登录信息到ini文件
                var iniFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "User.ini");
                // Creates an empty file first so the ini writes have a target; the stream is
                // closed at once.
                if (!File.Exists(iniFilePath))
                {
                    var fileStream = new FileStream(iniFilePath, FileMode.Create, FileAccess.ReadWrite);
                    fileStream.Close();
                }
                if (File.Exists(iniFilePath))
                {
                    var userId = _result.UserId;
                    Helper.WriteIniFileContent("User", "UserId",userId,iniFilePath);
                    var password = Helper.GetAesEncryptPassword(_result.Password);
                    Helper.WriteIniFileContent("User", "Password",password,iniFilePath);
                    // Mirrors the read mapping in ThreadProc, so the saved value reloads as the
                    // same type.
                    var userType = _result.UserType == UserType.UserTypePlatform ? "Platform" : "ADDomain";
                    Helper.WriteIniFileContent("User", "UserType",userType,iniFilePath);
                }
            }
        }

        /// <summary>
        /// Returns true only when the post succeeds, a parser exists, and the parsed response is
        /// non-null and not an error; otherwise result stays null.
        /// </summary>
        private bool CheckLoginDataInfo(LoginDataInfo loginDataInfo,
            out LoginDataInfo result,
            out string errorMessage)
        {
            errorMessage = "";
            result = null;
            if (loginDataInfo == null)
            {
                return false;
            }

            var isOk = false;
            var request = ConvertToLoginRequestInfo(loginDataInfo);
            var postDataStr = Helper.SerializeToJsonString(request);
            var httpClient = new HttpClient();
            if (httpClient.DoPost(Constants.HttpUrl, postDataStr, out var recvDataStr))
            {
                var parser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeLogin);

                if (parser != null)
                {
                    var response = (LogResponseInfo) parser.ParseResponseString(recvDataStr);

                    if (response != null)
                    {
                        if (response.IsErrorResponse())
                        {
                            errorMessage = response.ErrMsg;
                        }
                        else
                        {
                            // Keeps the submitted credentials so WriteIniFile can save them,
                            // adding the SID and display name from the response.
                            result = new LoginDataInfo
                            {
                                UserId = loginDataInfo.UserId,
                                Password = loginDataInfo.Password,
                                UserType = loginDataInfo.UserType,
                                SID = response.Data.Sid,
                                UserName = response.Data.Name,
                            };
                            isOk = true;
                        }
                    }
                }
            }
            else
            {
                // When the post fails, the text DoPost put in its out parameter becomes the error
                // shown to the user.
                errorMessage = recvDataStr;
            }

            return isOk;
        }
    }
}
