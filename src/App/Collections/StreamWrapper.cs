using System;
using System.IO;

namespace App.Collections;

internal sealed class StreamWrapper
{
	internal static Stream WrapStream(Stream stream)
	{
		if (stream == null)
		{
			throw new InvalidOperationException(StringDecoder.FHèýÍæ("", 57752));
		}
		return StreamPipe.pr(stream);
	}
}
