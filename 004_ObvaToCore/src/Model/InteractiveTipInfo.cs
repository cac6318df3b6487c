/*
 * Callback type taking no arguments and returning nothing, for a tip button's click.
 */
namespace ObvaTo.Core.Model
{
    public delegate void OnInteractiveTipBtnClick();
}
