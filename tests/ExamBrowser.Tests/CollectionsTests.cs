/*
 * Unit tests for the collection helpers: an int list's indexing and growth, a state-code mapping,
 * a delegate type factory that reuses one type per signature, and a stream wrapper's null check
 * and byte pass-through.
 */
using System;
using System.IO;
using System.Reflection.Emit;
using App.Collections;
using Xunit;

namespace ExamBrowser.Tests;

public class CollectionsTests
{
	[Fact]
	public void IntListAddReturnsIndexesAndGrowsPastSixteen()
	{
		IntList list = new IntList();
		// Twenty adds go past the sixteen named in the test, and slot 19 must hold 19 * 10 = 190.
		int[] expected = new int[20];
		for (int i = 0; i < 20; i++)
		{
			expected[i] = i * 10;
			Assert.Equal(i, list.Add(i * 10));
		}
		Assert.Equal(190, list[19]);
		Assert.Equal(expected, list.ToArray());
	}

	[Fact]
	public void MapStateMapsTheFiveStatesAndNothingElse()
	{
		// Codes 113, 120, 123, 125 and 126 map to the listed values, while 124 is not one of them
		// and yields -1.
		Assert.Equal(new[] { -32, -12, -15, -10, -16, -1 }, Array.ConvertAll(new[] { 113, 120, 123, 125, 126, 124 }, StateText.MapState));
	}

	[Fact]
	public void DelegateTypeFactoryMakesOneCallableTypePerSignature()
	{
		DelegateTypeFactory factory = new DelegateTypeFactory();
		Type first = factory.GetOrCreateDelegateType("D1", typeof(int), new[] { typeof(string) });
		Assert.True(first.IsSubclassOf(typeof(MulticastDelegate)));
		// The same signature under a different name returns the same type, and a different
		// signature gets a new one.
		Assert.Same(first, factory.GetOrCreateDelegateType("D2", typeof(int), new[] { typeof(string) }));
		Assert.NotSame(first, factory.GetOrCreateDelegateType("D3", typeof(void), Type.EmptyTypes));
		DynamicMethod length = new DynamicMethod("Length", typeof(int), new[] { typeof(string) });
		ILGenerator il = length.GetILGenerator();
		il.Emit(OpCodes.Ldarg_0);
		il.Emit(OpCodes.Callvirt, typeof(string).GetProperty("Length").GetGetMethod());
		il.Emit(OpCodes.Ret);
		Assert.Equal(4, length.CreateDelegate(first).DynamicInvoke("exam"));
		// The trampoline has a method named after the dynamic method that returns a delegate to
		// it; invoking that delegate on "exam" gives 4.
		object trampoline = factory.CreateTrampoline(length, first);
		Delegate made = (Delegate)trampoline.GetType().GetMethod("Length").Invoke(trampoline, new object[] { null });
		Assert.Equal(4, made.DynamicInvoke("exam"));
	}

	[Fact]
	public void WrapStreamRefusesNullAndPassesBytesThrough()
	{
		Assert.Throws<InvalidOperationException>(() => StreamWrapper.WrapStream(null));
		byte[] buffer = new byte[3];
		Stream stream = StreamWrapper.WrapStream(new MemoryStream(new byte[] { 1, 2, 3 }));
		Assert.Equal(3, stream.Read(buffer, 0, 3));
		Assert.Equal(new byte[] { 1, 2, 3 }, buffer);
	}
}
