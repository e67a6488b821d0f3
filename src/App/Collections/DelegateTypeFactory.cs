/*
 * Builds delegate types and small helper types at run time inside one in-memory dynamic assembly
 * that each factory instance creates for itself. GetOrCreateDelegateType caches delegate types
 * under a signature string from BuildKey, so each signature is defined once per instance.
 * CreateTrampoline defines a fresh type on every call, and that type's single method turns a
 * stored DynamicMethod into a delegate bound to a given target. The constructor must run first,
 * because both paths define their types in its module.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;

namespace App.Collections;

internal sealed class DelegateTypeFactory
{
	private ModuleBuilder moduleBuilder;

	/// <summary>
	/// Maps BuildKey strings to the delegate types already made; the indexer yields null for an
	/// unknown key, and that null is what triggers creation.
	/// </summary>
	private Hashtable delegateTypes;

	public Module ProxyModule;

	public DelegateTypeFactory()
	{
		delegateTypes = new Hashtable();
		string name = Guid.NewGuid().ToString();
		AssemblyName assemblyName = new AssemblyName(name);
		assemblyName.Version = new Version(1, 0, 0, 0);
		// Run access keeps the assembly in memory only, and the GUID name gives each factory its
		// own assembly.
		AssemblyBuilder assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run);
		moduleBuilder = assemblyBuilder.DefineDynamicModule(name);
		// Module zero of the new assembly is the dynamic module defined just above.
		ProxyModule = moduleBuilder.Assembly.GetModules()[0];
	}

	internal Type GetOrCreateDelegateType(string name, Type returnType, Type[] parameterTypes)
	{
		// The name is not part of the key, so a later request with the same signature but a
		// different name gets the type defined under the first name.
		string key = BuildKey(returnType, parameterTypes);
		Type type = (Type)delegateTypes[key];
		if (type == null)
		{
			type = DefineDelegateType(name, returnType, parameterTypes);
			delegateTypes[key] = type;
		}
		return type;
	}

	internal object CreateTrampoline(DynamicMethod method, Type delegateType)
	{
		string name = Guid.NewGuid().ToString();
		TypeBuilder typeBuilder = moduleBuilder.DefineType(name, TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.AutoClass, typeof(object));
		// Both field names come from the hex digits before the GUID's first hyphen: characters 0
		// to 3 and 4 to 7.
		FieldBuilder methodField = typeBuilder.DefineField(name.Substring(0, 4), typeof(DynamicMethod), FieldAttributes.Private);
		FieldBuilder delegateTypeField = typeBuilder.DefineField(name.Substring(4, 4), typeof(Type), FieldAttributes.Private);
		ILGenerator iLGenerator = typeBuilder.DefineConstructor(MethodAttributes.Public | MethodAttributes.HideBySig, CallingConventions.Standard, new Type[2]
		{
			typeof(DynamicMethod),
			typeof(Type)
		}).GetILGenerator();
		iLGenerator.Emit(OpCodes.Ldarg_0);
		iLGenerator.Emit(OpCodes.Call, typeof(object).GetConstructor(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null));
		iLGenerator.Emit(OpCodes.Ldarg_0);
		iLGenerator.Emit(OpCodes.Ldarg_1);
		iLGenerator.Emit(OpCodes.Stfld, methodField);
		iLGenerator.Emit(OpCodes.Ldarg_0);
		iLGenerator.Emit(OpCodes.Ldarg_2);
		iLGenerator.Emit(OpCodes.Stfld, delegateTypeField);
		iLGenerator.Emit(OpCodes.Ret);
		// The generated method, named after the dynamic method, takes a target object and returns
		// method.CreateDelegate(delegateType, target), so each call binds the stored method to a
		// new target.
		iLGenerator = typeBuilder.DefineMethod(method.Name, MethodAttributes.Public | MethodAttributes.HideBySig, typeof(Delegate), new Type[1] { typeof(object) }).GetILGenerator();
		iLGenerator.Emit(OpCodes.Ldarg_0);
		iLGenerator.Emit(OpCodes.Ldfld, methodField);
		iLGenerator.Emit(OpCodes.Ldarg_0);
		iLGenerator.Emit(OpCodes.Ldfld, delegateTypeField);
		iLGenerator.Emit(OpCodes.Ldarg_1);
		MethodInfo createMethod = typeof(DynamicMethod).GetMethod("CreateDelegate", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[2]
		{
			typeof(Type),
			typeof(object)
		}, null);
		iLGenerator.Emit(OpCodes.Callvirt, createMethod);
		iLGenerator.Emit(OpCodes.Ret);
		Type type = typeBuilder.CreateType();
		// The instance is typed as object, so its method can be reached only through reflection or
		// dynamic binding.
		return Activator.CreateInstance(type, method, delegateType);
	}

	private Type DefineDelegateType(string name, Type returnType, Type[] parameterTypes)
	{
		// Defining a name already present in this module fails, so each distinct signature needs a
		// distinct name.
		TypeBuilder typeBuilder = moduleBuilder.DefineType(name, TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.AutoClass, typeof(MulticastDelegate));
		// The (object, IntPtr) constructor and Invoke carry no IL; MethodImplAttributes.Runtime
		// lets the runtime supply their bodies, as for any delegate.
		typeBuilder.DefineConstructor(MethodAttributes.Public | MethodAttributes.HideBySig | MethodAttributes.RTSpecialName, CallingConventions.Standard, new Type[2]
		{
			typeof(object),
			typeof(IntPtr)
		}).SetImplementationFlags(MethodImplAttributes.Runtime);
		typeBuilder.DefineMethod("Invoke", MethodAttributes.Public | MethodAttributes.HideBySig | MethodAttributes.NewSlot | MethodAttributes.Virtual, returnType, parameterTypes).SetImplementationFlags(MethodImplAttributes.Runtime);
		return typeBuilder.CreateType();
	}

	private static string BuildKey(Type returnType, Type[] parameterTypes)
	{
		if (parameterTypes.Length == 0)
		{
			// Example: a method returning System.Void with no parameters is keyed as
			// "System.Void".
			return returnType.FullName;
		}
		StringBuilder stringBuilder = new StringBuilder();
		foreach (Type type in parameterTypes)
		{
			stringBuilder.Append(type.FullName);
		}
		// Parameter names come first and the return type last: (int, string) returning bool gives
		// "System.Int32System.StringSystem.Boolean".
		stringBuilder.Append(returnType.FullName);
		return stringBuilder.ToString();
	}
}
