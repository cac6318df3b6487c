namespace DIDOSettingPage.ViewModel
{
    /// <summary>
    /// 
    /// </summary>
    public class ControlMode
    {
        /// <summary>
        /// 
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public string Name { get; set; }
    }
}
