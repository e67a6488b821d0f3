using System.IO;

namespace App.Collections;

internal static class StreamPipe
{
	internal static Stream pr(Stream stream)
	{
		return new BufferedStream(stream);
	}
}
