/// <summary>
/// A pop-up that opens, closes and takes clicks on its text buttons by name.
/// </summary>
public interface IPopUpInterface
{
    void ButtonTextClick(string name);
    void Close();
    void Show();
}
