// Stand-in for the Facebook SDK for Unity: FBResult and Facebook.HttpMethod.
/// <summary>
/// One answer: the response text, or the error (null when there is none).
/// </summary>
public class FBResult
{
	public FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }
	public string Error { get; private set; }
}

namespace Facebook
{
	public enum HttpMethod
	{
		GET = 0,
		POST = 1
	}
}
