/// <summary>
/// Content for ModalDialog.ShowDialog: a header, a label and up to three buttons, where btn1Details
/// is required and the others are optional.
/// </summary>
public class ModalDialogDetails
{
	public string Header;
	public string Label;
	public EventButtonDetails btn1Details;
	public EventButtonDetails btn2Details;
	public EventButtonDetails btn3Details;

	public ModalDialogDetails()
	{
	}

}
