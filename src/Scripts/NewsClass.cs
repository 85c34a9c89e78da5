/// <summary>
/// Plain data record of three public strings, date, content and econtent, with no behaviour.
/// </summary>
public class NewsClass
{
    public string date;
    public string content;
    public string econtent;
}
