// Stand-in: the program's hidden strings are not decoded here; Decode hands back the string that it is given.
namespace App.Collections;

internal static class StringDecoder
{
	internal static string Decode(string text, int key)
	{
		return text;
	}
}
