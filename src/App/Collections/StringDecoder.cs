// Stand-in: the program's hidden strings are not decoded here; FHèýÍæ hands back the string that it is given.
namespace App.Collections;

internal static class StringDecoder
{
	internal static string FHèýÍæ(string text, int key)
	{
		return text;
	}
}
