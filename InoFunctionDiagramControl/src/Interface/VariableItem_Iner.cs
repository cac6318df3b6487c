namespace InoFunctionDiagramControl.Interface
{
    /// <summary>
    /// One named value of a variable (a function code and its name).
    /// </summary>
    public class VariableItem_Iner
    {
        public double ItemVal { get; set; }

        public string ItemName { get; set; }
    }
}
