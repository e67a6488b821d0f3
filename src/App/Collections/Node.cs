/*
 * Node with a mark flag, a 16-bit code and links to other nodes.
 */
namespace App.Collections
{
	internal sealed class Node
	{
		internal bool IsMarked;
        internal ushort Code;
        internal Node Left;
        internal Node Right;
    }
}
