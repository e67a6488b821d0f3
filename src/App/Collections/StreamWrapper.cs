/*
 * Rejects a null stream with an exception and otherwise passes it to StreamPipe.Buffer, returning
 * that result.
 */
using System;
using System.IO;

namespace App.Collections;

internal sealed class StreamWrapper
{
	internal static Stream WrapStream(Stream stream)
	{
		if (stream == null)
		{
			throw new InvalidOperationException(StringDecoder.Decode("", 57752));
		}
		return StreamPipe.Buffer(stream);
	}
}
