/*
 * Defines button, result, timeout and icon values under the MessageBoxExLib namespace; results are
 * string constants rather than an enum.
 */
namespace Net.Common.MessageBoxExLib
{
  using System.Windows.Forms;

  public enum MessageBoxExButtons
  {
    /// <summary>
    /// Button values after Ok are single bits, so Yes | No gives 6, but Ok is 0 and cannot be
    /// tested with a bitwise AND.
    /// </summary>
    Ok = 0x00000000,
    Cancel = 0x00000001,
    Yes = 0x00000002,
    No = 0x00000004,
    Abort = 0x00000008,
    Retry = 0x00000010,
    Ignore = 0x00000020
  }

  public struct MessageBoxExResult
  {
    public const string Ok = "Ok";
    public const string Cancel = "Cancel";
    public const string Yes = "Yes";
    public const string No = "No";
    public const string Abort = "Abort";
    public const string Retry = "Retry";
    public const string Ignore = "Ignore";
    public const string Timeout = "Timeout";
  }

  public enum TimeoutResult
  {
    Default = 0x00000000,
    Cancel = 0x00000001,
    Timeout = 0x00000002
  }

  public enum MessageBoxExIcon
  {
    None = 0,
    Asterisk = 1,
    Error = 2,
    Exclamation = 3,
    Hand = 4,
    Information = 5,
    Question = 6,
    Stop = 7,
    Warning = 8,
  }
}
