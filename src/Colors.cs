/// <summary>
/// Colour names that rich text accepts; StringLoggingExtensions.Colored writes the member name.
/// </summary>
public enum Colors
{
    aqua, black, blue, brown, cyan, darkblue, fuchsia, green, grey, lightblue, lime,
    magenta, maroon, navy, olive, orange, purple, red, silver, teal, white, yellow
}
