/*
 * Wraps a stream in a BufferedStream with the default buffer size.
 */
using System.IO;

namespace App.Collections;

internal static class StreamPipe
{
	internal static Stream Buffer(Stream stream)
	{
		return new BufferedStream(stream);
	}
}
