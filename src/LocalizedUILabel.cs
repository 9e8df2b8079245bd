/// <summary>
/// A UILabel showing Localizator text; the scripts set its text themselves.
/// </summary>
public class LocalizedUILabel : UILabel {
}
