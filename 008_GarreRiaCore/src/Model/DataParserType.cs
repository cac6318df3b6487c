/*
 * Selects which response parser DataParserFactory creates. Values run from 0 for login up to 15,
 * each following member one higher.
 */
namespace GarreRia.Core.Model
{
    /// <summary>
    /// 数据解析器类型。
    /// </summary>
    internal enum DataParserType
    {
        DataParserTypeLogin = 0,
        /// <summary>
        /// Values are implicit, so inserting a member here shifts every later number.
        /// </summary>
        DataParserTypeRegist,
        DataParserTypeAttendance,
        DataParserTypePersonState,
        DataParserTypeProductLines,
        DataParserTypeGetProductExpert,
        DataParserTypeInviteExpertRequest,
        DataParserTypeInviteExpertResponse,
        DataParserTypeJoinRoom,
        DataParserTypeLeaveRoom,
        DataParserTypeRoomMembers,
        DataParserTypeAssistanceExpert,
        DataParserTypeAssistInolink,
        DataParserTypeDebugRoomNotification,
        DataParserTypeInteractiveCommand,
        DataParserTypeKickOurself,
    }
}
