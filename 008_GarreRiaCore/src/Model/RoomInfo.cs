namespace GarreRia.Core.Model
{
    /// <summary>
    /// 房间信息。
    /// </summary>
    internal class RoomInfo
    {
        /// <summary>
        /// 房间id。
        /// </summary>
        public string RoomId { get; set; }

        /// <summary>
        /// 房间名称。
        /// </summary>
        public string RoomName { get; set; }

        /// <summary>
        /// 房间口令。
        /// </summary>
        public string RoomPwd { get; set; }

        /// <summary>
        /// 是否已成功加入房间。
        /// </summary>
        public bool BValidRoom { get; set; }

        /// <summary>
        /// 清除房间信息。
        /// </summary>
        public void ClearRoom()
        {
            RoomId = string.Empty;
            RoomName = string.Empty;
            RoomPwd = string.Empty;
            BValidRoom = false;
        }
    }
}
