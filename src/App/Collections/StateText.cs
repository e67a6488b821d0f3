/*
 * Wraps a mutable string and maps integer states to negative codes.
 */
namespace App.Collections;

internal class StateText
{
	private string text;

	public string Text
	{
		get
		{
			return text;
		}
		set
		{
			text = value;
		}
	}

	public StateText(string text)
	{
		this.text = text;
	}

	internal static int MapState(int state)
	{
		// Any state not listed, zero included, yields -1.
		return state switch
		{
			113 => -32, 
			120 => -12, 
			123 => -15, 
			125 => -10, 
			126 => -16, 
			_ => -1, 
		};
	}
}
