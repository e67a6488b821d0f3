using System;
using System.Collections;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;

namespace App.Collections;

internal sealed class DelegateTypeFactory
{
	private ModuleBuilder moduleBuilder;

	private Hashtable delegateTypes;

	public Module ProxyModule;

	public DelegateTypeFactory()
	{
		delegateTypes = new Hashtable();
		string s = Guid.NewGuid().ToString();
		AssemblyName assemblyName = new AssemblyName(s);
		assemblyName.Version = new Version(1, 0, 0, 0);
		AssemblyBuilder assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run);
		moduleBuilder = assemblyBuilder.DefineDynamicModule(s);
		Module[] modules = moduleBuilder.Assembly.GetModules();
		ProxyModule = modules[0];
	}

	internal Type GetOrCreateDelegateType(string name, Type returnType, Type[] parameterTypes)
	{
		string text = BuildKey(returnType, parameterTypes);
		Type type = (Type)delegateTypes[text];
		if ((object)type == null)
		{
			type = DefineDelegateType(name, returnType, parameterTypes);
			delegateTypes[text] = type;
		}
		return type;
	}

	internal object CreateTrampoline(DynamicMethod method, Type delegateType)
	{
		string text = Guid.NewGuid().ToString();
		TypeBuilder typeBuilder = moduleBuilder.DefineType(text, TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.AutoClass, typeof(object));
		FieldBuilder fieldBuilder = typeBuilder.DefineField(text.Substring(0, 4), typeof(DynamicMethod), FieldAttributes.Private);
		FieldBuilder fieldBuilder2 = typeBuilder.DefineField(text.Substring(4, 4), typeof(Type), FieldAttributes.Private);
		ILGenerator iLGenerator = typeBuilder.DefineConstructor(MethodAttributes.Family | MethodAttributes.FamANDAssem | MethodAttributes.HideBySig, CallingConventions.Standard, new Type[2]
		{
			typeof(DynamicMethod),
			typeof(Type)
		}).GetILGenerator();
		iLGenerator.Emit(OpCodes.Ldarg_0);
		iLGenerator.Emit(OpCodes.Call, typeof(object).GetConstructor(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new Type[0], null));
		iLGenerator.Emit(OpCodes.Ldarg_0);
		iLGenerator.Emit(OpCodes.Ldarg_1);
		iLGenerator.Emit(OpCodes.Stfld, fieldBuilder);
		iLGenerator.Emit(OpCodes.Ldarg_0);
		iLGenerator.Emit(OpCodes.Ldarg_2);
		iLGenerator.Emit(OpCodes.Stfld, fieldBuilder2);
		iLGenerator.Emit(OpCodes.Ret);
		iLGenerator = typeBuilder.DefineMethod(method.Name, MethodAttributes.Family | MethodAttributes.FamANDAssem | MethodAttributes.HideBySig, typeof(Delegate), new Type[1] { typeof(object) }).GetILGenerator();
		iLGenerator.Emit(OpCodes.Ldarg_0);
		iLGenerator.Emit(OpCodes.Ldfld, fieldBuilder);
		iLGenerator.Emit(OpCodes.Ldarg_0);
		iLGenerator.Emit(OpCodes.Ldfld, fieldBuilder2);
		iLGenerator.Emit(OpCodes.Ldarg_1);
		MethodInfo createMethod = typeof(DynamicMethod).GetMethod("Ï¢\u0383\u0383", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[2]
		{
			typeof(Type),
			typeof(object)
		}, null);
		iLGenerator.Emit(OpCodes.Callvirt, createMethod);
		iLGenerator.Emit(OpCodes.Ret);
		Type type = typeBuilder.CreateType();
		return Activator.CreateInstance(type, method, delegateType);
	}

	private Type DefineDelegateType(string name, Type returnType, Type[] parameterTypes)
	{
		TypeBuilder typeBuilder = moduleBuilder.DefineType(name, TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.AutoClass, typeof(MulticastDelegate));
		typeBuilder.DefineConstructor(MethodAttributes.Family | MethodAttributes.FamANDAssem | MethodAttributes.HideBySig | MethodAttributes.RTSpecialName, CallingConventions.Standard, new Type[2]
		{
			typeof(object),
			typeof(IntPtr)
		}).SetImplementationFlags(MethodImplAttributes.CodeTypeMask);
		typeBuilder.DefineMethod("ı", MethodAttributes.Family | MethodAttributes.FamANDAssem | MethodAttributes.HideBySig | MethodAttributes.VtableLayoutMask | MethodAttributes.Virtual, returnType, parameterTypes).SetImplementationFlags(MethodImplAttributes.CodeTypeMask);
		return typeBuilder.CreateType();
	}

	private static string BuildKey(Type returnType, Type[] parameterTypes)
	{
		if (parameterTypes.Length == 0)
		{
			return returnType.FullName;
		}
		StringBuilder stringBuilder = new StringBuilder();
		Type[] array = parameterTypes;
		foreach (Type type in array)
		{
			stringBuilder.Append(type.FullName);
		}
		stringBuilder.Append(returnType.FullName);
		return stringBuilder.ToString();
	}
}
