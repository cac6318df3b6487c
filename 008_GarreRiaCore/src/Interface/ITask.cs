namespace GarreRia.Core.Interface
{
    /// <summary>
    /// 任务。
    /// </summary>
    internal interface ITask
    {
        /// <summary>
        /// 执行任务。
        /// </summary>
        /// <param name="parameter">任务参数。</param>
        /// <returns>任务结果。</returns>
        object Execute(object parameter);
    }
}
