namespace NLISConnect.Common
{
  /// <summary>
  /// The form that the library's dialogs derive from
  /// </summary>
  public class BaseForm : System.Windows.Forms.Form
  {
  }
}
