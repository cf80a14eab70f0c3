/// <summary>
/// Wraps a string in Unity rich-text tags for colour, size, bold or italics, each returning a new
/// string so calls chain. For example, "hi".Bold().Sized(14) gives
/// &lt;size=14&gt;&lt;b&gt;hi&lt;/b&gt;&lt;/size&gt;.
/// </summary>
public static class StringLoggingExtensions
{
	public static string Colored(this string message, Colors color)
	{
		return string.Format("<color={0}>{1}</color>", color.ToString(), message);
	}

	public static string Colored(this string message, string colorCode)
	{
		return string.Format("<color={0}>{1}</color>", colorCode, message);
	}

	public static string Sized(this string message, int size)
	{
		return string.Format("<size={0}>{1}</size>", size, message);
	}

	public static string Bold(this string message)
	{
		return string.Format("<b>{0}</b>", message);
	}

	public static string Italics(this string message)
	{
		return string.Format("<i>{0}</i>", message);
	}
}
