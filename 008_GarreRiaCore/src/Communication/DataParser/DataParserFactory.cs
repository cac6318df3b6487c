/*
 * Maps each DataParserType value to a new parser that turns a response string into its data
 * object. Every call creates a fresh instance, so no parser is shared between callers. All sixteen
 * enum members have a case. Only a value cast from an integer outside the enum reaches the default
 * and yields null, which callers must check before calling ParseResponseString.
 */
using GarreRia.Core.Interface;
using GarreRia.Core.Model;

namespace GarreRia.Core.Communication.DataParser
{
    /// <summary>
    /// 数据解析器工厂。
    /// </summary>
    internal static class DataParserFactory
    {
        /// <summary>
        /// 创建数据解析器；未知类型返回null。
        /// </summary>
        /// <param name="parserType">解析器类型。</param>
        /// <returns>数据解析器。</returns>
        public static IDataParser CreateDataParser(DataParserType parserType)
        {
            // Stays null for any value that no case below matches.
            IDataParser result = null;
            switch (parserType)
            {
                // The cases follow the enum's order; a DataParserType member added without a case
                // here would return null.
                case DataParserType.DataParserTypeLogin:
                    result = new LoginDataParser();
                    break;
                case DataParserType.DataParserTypeRegist:
                    result = new RegistDataParser();
                    break;
                case DataParserType.DataParserTypeAttendance:
                    result = new AttendanceDataParser();
                    break;
                case DataParserType.DataParserTypePersonState:
                    result = new PersonStateDataParser();
                    break;
                case DataParserType.DataParserTypeProductLines:
                    result = new ProductLinesParser();
                    break;
                case DataParserType.DataParserTypeGetProductExpert:
                    result = new GetProductExpertDataParser();
                    break;
                case DataParserType.DataParserTypeInviteExpertRequest:
                    result = new InviteExpertRequestDataParser();
                    break;
                case DataParserType.DataParserTypeInviteExpertResponse:
                    result = new InviteExpertResponseDataParser();
                    break;
                case DataParserType.DataParserTypeJoinRoom:
                    result = new JoinRoomDataParser();
                    break;
                case DataParserType.DataParserTypeLeaveRoom:
                    result = new LeaveRoomDataParser();
                    break;
                case DataParserType.DataParserTypeRoomMembers:
                    result = new RoomMembersDataParser();
                    break;
                case DataParserType.DataParserTypeAssistanceExpert:
                    result = new AssistanceExpertDataParser();
                    break;
                case DataParserType.DataParserTypeAssistInolink:
                    result = new AssistInolinkDataParser();
                    break;
                case DataParserType.DataParserTypeDebugRoomNotification:
                    result = new DebugRoomNotificationDataParser();
                    break;
                case DataParserType.DataParserTypeInteractiveCommand:
                    result = new InteractiveCommandDataParser();
                    break;
                case DataParserType.DataParserTypeKickOurself:
                    result = new KickOurselfDataParser();
                    break;
                // Reached only by integers outside the enum, for example (DataParserType)16, which
                // returns null.
                default:
                    break;
            }

            return result;
        }
    }
}
