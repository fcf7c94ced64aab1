/*
 * Holds the header, message, confirmation and checkbox texts, an optional image, a width limit and
 * the checkbox state for a prompt whose buttons come from the yes/no set handed to the base class.
 */
using System.Drawing;

namespace LORLEVEX.Utilities
{
  public class CheckboxConfirmationMessage : BasicMessage
  {
    public string Header { get; set; }
    public string Message { get; set; }
    public string ConfirmationMessage { get; set; }
    public string CheckboxText { get; set; }
    public Image Image { get; set; }
    public double MaxWidth { get; set; } = 425;
    public bool IsChecked { get; set; }

    public CheckboxConfirmationMessage
    (
      string header,
      string message,
      string checkboxText,
      string confirmationMessage
    ) : base(MessageInputButtonData.GetYesNo())
    {
      // Each new message starts unchecked; Image is left unset and MaxWidth keeps its 425 default
      // until a caller sets them.
      IsChecked = false;

      Header = header;
      Message = message;
      CheckboxText = checkboxText;
      ConfirmationMessage = confirmationMessage;
    }
  }
}
