/*
 * Backs the expert query window with two bound collections. Construction fetches product lines
 * over HTTP at once. QueryProductLineExpert then fetches the experts for a chosen line. After
 * listing them it sends one status request over the message server, and that request's callback
 * writes each expert's status and platform back into the existing view models. Both HTTP requests
 * send the login session id, ask for page 1 with 50 rows, and return quietly when there is no
 * login info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using GarreRia.Core.Model;
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Communication.DataParser;
using GarreRia.Core.Utility;
using GarreRia.Core.Communication;
using GarreRia.Core.Interface;
using GarreRia.Core.Packages;

namespace GarreRia.Core.ViewModel
{
    /// <summary>
    /// 专家查询界面vm
    /// </summary>
    internal class QueryExpertViewModel : ViewModelBase
    {
        #region member variable

        //产品线集合
        private ObservableCollection<ProductLineModel> _productLinesCollection;

        //专家列表
        private readonly ObservableCollection<ExpertViewModel> _expertCollection;

        #endregion

        #region ctor

        public QueryExpertViewModel()
        {
            _productLinesCollection = new ObservableCollection<ProductLineModel>();
            _expertCollection = new ObservableCollection<ExpertViewModel>();

            // Both collections must exist before this call, because its parse step clears and
            // fills _productLinesCollection.
            GetProductLines();
        }


        #endregion


        #region properties

        /// <summary>
        /// These collection instances are only cleared and refilled in this class, never replaced,
        /// so bindings made once keep receiving change notifications.
        /// </summary>
        public ObservableCollection<ProductLineModel> ProductLinesCollection
        {
            get { return _productLinesCollection; }
        }

        public ObservableCollection<ExpertViewModel> ExpertCollection
        {
            get { return _expertCollection; }
        }
        #endregion

        #region 
        
        /// <summary>
        /// Requests the product-line list using the session id as sid. The raw reply is traced at
        /// Debug level before parsing, and nothing is sent without a login.
        /// </summary>
        private void GetProductLines()
        {
            LoginDataInfo info = WSCommunication.Instance.LoginInfo;
            if (info == null)
            {
                return;
            }

            // page and rows are fixed strings. For sid "abc" the dictionary is {sid=abc, page=1,
            // rows=50} before Helper.GroupGetUrlParams joins it into the request parameters.
            Dictionary<string, string> dictParams = new Dictionary<string, string>
            {
                {"sid", info.SID},
                {"page", "1"},
                {"rows", "50"}
            };
            string requestParams = Helper.GroupGetUrlParams(dictParams);
            HttpClient httpClient = new HttpClient();
            string result = httpClient.DoGet("http://debug-portal.example:8000/api/rd/rfid/product-line/list", requestParams);
            Helper.TraceInfo("Debug", result);
            //解析
            ParseJsonProductLines(result);
        }

        private void ParseJsonProductLines(string jsonMsg)
        {
            IDataParser dataParser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeProductLines);
            if (dataParser!=null)
            {
                var productLinesInfo = (ProductLinesInfo)dataParser.ParseResponseString(jsonMsg);
                // The error check comes before Clear, so a failed reply keeps the lines shown
                // before.
                if (productLinesInfo.IsErrorResponse())
                {
                    Helper.TraceInfo("Error", "Parser json \"ProductLines\" failed!");
                    return;
                }

                _productLinesCollection.Clear();
                // A reply with no rows leaves the list empty, since it was cleared just above.
                if (productLinesInfo.Data.Rows == null)
                {
                    return;
                }
                foreach (var row in productLinesInfo.Data.Rows)
                {
                    ProductLineModel productLineModel = new ProductLineModel
                    {
                        Manufacturer = row.Manufacturer,
                        ProductLineCode = row.ProductLineCode,
                        ProductLineName = row.ProductLineName,
                    };
                    _productLinesCollection.Add(productLineModel);
                }
            }
        }

        //查询
        public void QueryProductLineExpert(object selectedItem)
        {
            // Needs a login and a selected item. The item is cast to ProductLineModel, and its
            // code, sent as productLineCode, is the only parameter that differs from the
            // product-line request.
            LoginDataInfo info = WSCommunication.Instance.LoginInfo;
            if (info == null)
            {
                return;
            }

            if (selectedItem==null)
            {
                Helper.TraceInfo("Error","query product line info select null!");
                return;
            }

            ProductLineModel model = (ProductLineModel) selectedItem;

            Dictionary<string, string> dictParams = new Dictionary<string, string>
            {
                {"sid", info.SID},
                {"page", "1"},
                {"rows", "50"},
                {"productLineCode", model.ProductLineCode.ToString()}
            };
            string requestParams = Helper.GroupGetUrlParams(dictParams);
            HttpClient httpClient = new HttpClient();
            string result = httpClient.DoGet("http://debug-portal.example:8000/api/rd/rfid/expert/list", requestParams);
            Helper.TraceInfo("Debug", result);
            //解析
            ParseJsonGetProductLineExpert(result);
        }

        /// <summary>
        /// Rebuilds the expert list from the reply and collects each row's Uid in the same order,
        /// then asks for their online states.
        /// </summary>
        private void ParseJsonGetProductLineExpert(string jsonMsg)
        {
            IDataParser dataParser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeGetProductExpert);
            if (dataParser!=null)
            {
                GetProductExpertInfo productExpertInfo = (GetProductExpertInfo) dataParser.ParseResponseString(jsonMsg);
                if (productExpertInfo.IsErrorResponse())
                {
                    Helper.TraceInfo("Error","Parser json \"GetProductLineExpert\" failed!");
                    return;
                }

                // As with product lines, an error reply returns before this Clear and leaves the
                // old experts in place.
                _expertCollection.Clear();
                if (productExpertInfo.Data.Rows==null)
                {
                    return;
                }
                // Gets one entry per row, duplicates included, and becomes the array sent in the
                // status request.
                List<string> uids = new List<string>();
                foreach (var row in productExpertInfo.Data.Rows)
                {
                    ExpertViewModel expertVm = new ExpertViewModel
                    {
                        Id = row.Id,
                        ProductLineCode = row.ProductLineCode,
                        ProductLineName = row.ProductLineName,
                        Uid = row.Uid,
                        UserName = row.UserName,
                        CreateBy = row.CreateBy,
                        ModifyBy = row.ModifyBy,
                        CreateTime = row.CreateTime,
                        UpdateTime = row.UpdateTime,
                        Disabled = row.Disabled
                    };
                    uids.Add(row.Uid);
                    _expertCollection.Add(expertVm);
                }

                //查询专家状态
                GetPersonsState(uids);
            }
        }

        /// <summary>
        /// Sends one PersonStateRequestInfo for all uids through the message server, registering
        /// OnResponsePersonState as the callback. Nothing is sent for an empty list, without a
        /// login, or while MsgServersConnectState is false; in that case the experts get no status.
        /// </summary>
        private void GetPersonsState(List<string> uids)
        {
            if (uids==null || uids.Count==0)
            {
                return;
            }
            LoginDataInfo info = WSCommunication.Instance.LoginInfo;
            if (info == null)
            {
                return;
            }

            try
            {
                if (WSCommunication.Instance.MsgServersConnectState)
                {
                    PersonStateRequestInfo requestInfo = new PersonStateRequestInfo(info.UserId, uids.ToArray());
                    WSCommunication.Instance.MsgServersSend(requestInfo, OnResponsePersonState);
                }
            }
            catch (Exception e)
            {
                // Send failures are only written to the console, so the expert list stays shown
                // without status.
                Console.WriteLine(e.Message);
            }

        }

        private void OnResponsePersonState(bool bResp, ReponsePackage respPack)
        {
            // A false bResp is logged as a timeout of the "status" reply, and respPack is not
            // read.
            if (bResp == false)
            {
                Helper.TraceInfo("Error", "Receive json \"status\" time out");
                return;
            }

            Helper.TraceInfo("Debug", respPack.ResponseMsg);

            string roomJsonKey = "status";
            // The message goes to the parser only when Helper.CheckJsonValid accepts it for the
            // "status" key.
            if (Helper.CheckJsonValid(respPack.ResponseMsg, roomJsonKey) == false)
            {
                return;
            }

            ParseJsonPersonState(respPack.ResponseMsg);
        }

        private void ParseJsonPersonState(string jsonMsg)
        {
            IDataParser dataParser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypePersonState);
            if (dataParser != null)
            {
                PersonStateResponseInfo respInfo = (PersonStateResponseInfo)dataParser.ParseResponseString(jsonMsg);
                // The verdict is taken from Content, so a reply judged an error updates no expert.
                if (respInfo.Content.IsErrorResponse())
                {
                    Helper.TraceInfo("Error", "Parser json \"status\" failed!");
                    return;
                }
                //更新状态
                foreach (PersonStateResponseContentData stateInfo in respInfo.Content.Data)
                {
                    UpdatePersonState(stateInfo);
                }
            }
        }

        /// <summary>
        /// Copies status and platform onto the first expert whose Uid equals the reply's Uid. With
        /// duplicated Uids only the first match changes, and an unknown Uid changes nothing.
        /// </summary>
        private void UpdatePersonState(PersonStateResponseContentData info)
        {
            if (info != null)
            {
                foreach (ExpertViewModel expertViewModel in ExpertCollection)
                {
                    if (expertViewModel != null && expertViewModel.Uid == info.Uid)
                    {
                        expertViewModel.Status = info.Status;
                        expertViewModel.Platform = info.Platform;
                        break;
                    }
                }
            }
        }

        #endregion
    }
}
