/*
 * Holds two Node references together, with no behaviour of its own.
 */
namespace App.Collections
{
	internal sealed class NodePair
	{
        internal Node First;
        internal Node Second;
    }
}
