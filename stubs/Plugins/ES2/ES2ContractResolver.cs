// Stand-in for Easy Save 2's type handlers: chooses what of an object is saved, as the engine's serializer would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

internal class ES2ContractResolver : DefaultContractResolver
{
    private static readonly Assembly engineAssembly = typeof(UnityEngine.Object).Assembly;

    // Public fields, [SerializeField] fields and public auto-properties of the object's own classes;
    // the engine's base classes and framework internals are left out.
    protected override List<MemberInfo> GetSerializableMembers(Type objectType)
    {
        if (IsFrameworkType(objectType))
        {
            return base.GetSerializableMembers(objectType);
        }

        List<MemberInfo> members = new List<MemberInfo>();
        HashSet<string> names = new HashSet<string>();
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        for (Type t = objectType; t != null && t != typeof(object) && !IsEngineBaseClass(t); t = t.BaseType)
        {
            foreach (FieldInfo field in t.GetFields(flags))
            {
                if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false) || field.IsDefined(typeof(CompilerGeneratedAttribute), false))
                {
                    continue;
                }
                if (!field.IsPublic && !field.IsDefined(typeof(UnityEngine.SerializeField), false))
                {
                    continue;
                }
                // Unity saves a field of a custom class type only if that class is marked
                // Serializable; no such check is made here, so any class is saved.
                if (IsSkippedType(field.FieldType) || !names.Add(field.Name))
                {
                    continue;
                }
                members.Add(field);
            }

            // Unity's serializer never saves properties; here an auto-property with a public
            // getter and any setter is saved too, found through its compiler-made backing field.
            foreach (PropertyInfo property in t.GetProperties(flags))
            {
                MethodInfo getter = property.GetGetMethod(false);
                if (getter == null || property.GetSetMethod(true) == null || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                if (t.GetField("<" + property.Name + ">k__BackingField", flags) == null)
                {
                    continue;
                }
                if (IsSkippedType(property.PropertyType) || !names.Add(property.Name))
                {
                    continue;
                }
                members.Add(property);
            }
        }

        return members;
    }

    protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
    {
        JsonProperty property = base.CreateProperty(member, memberSerialization);
        if (IsFrameworkType(member.DeclaringType))
        {
            return property;
        }

        property.Readable = true;
        property.Writable = true;

        Type declared = property.PropertyType;
        // Unity's serializer saves no field declared as object and no dictionary; here both are
        // saved, object values through ES2ValueTypeConverter.
        if (declared == typeof(object))
        {
            property.Converter = ES2ValueTypeConverter.Instance;
        }
        else if (HoldsObjects(declared))
        {
            property.ItemConverter = ES2ValueTypeConverter.Instance;
        }
        if (declared == typeof(object) || declared.IsInterface || declared.IsAbstract)
        {
            IValueProvider provider = property.ValueProvider;
            property.ShouldSerialize = target =>
            {
                object value = provider.GetValue(target);
                return value == null || !IsSkippedType(value.GetType());
            };
        }
        return property;
    }

    // Classes saved without a parameterless constructor are made blank and then filled.
    protected override JsonObjectContract CreateObjectContract(Type objectType)
    {
        JsonObjectContract contract = base.CreateObjectContract(objectType);
        if (!IsFrameworkType(objectType) && !objectType.IsAbstract && !objectType.IsInterface && !objectType.IsValueType
            && objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
        {
            contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
            contract.DefaultCreatorNonPublic = false;
        }
        return contract;
    }

    // object[], List<object>, a dictionary with object values: their items keep their types.
    private static bool HoldsObjects(Type t)
    {
        if (t.IsArray)
        {
            return t.GetElementType() == typeof(object);
        }
        if (t.IsGenericType && typeof(IEnumerable).IsAssignableFrom(t))
        {
            Type[] arguments = t.GetGenericArguments();
            return arguments[arguments.Length - 1] == typeof(object);
        }
        return false;
    }

    private static bool IsEngineBaseClass(Type t)
    {
        return t.Assembly == engineAssembly && typeof(UnityEngine.Object).IsAssignableFrom(t);
    }

    private static bool IsFrameworkType(Type t)
    {
        string assembly = t.Assembly.GetName().Name;
        return assembly == "mscorlib" || assembly == "netstandard" || assembly == "System" || assembly.StartsWith("System.", StringComparison.Ordinal)
            || assembly.StartsWith("Microsoft.", StringComparison.Ordinal) || assembly.StartsWith("Newtonsoft.", StringComparison.Ordinal);
    }

    // Engine objects and handles, delegates and running iterators are not data; neither are
    // collections of them.
    internal static bool IsSkippedType(Type t)
    {
        // Unity saves references to engine objects such as components and assets; here such
        // members are left out, so loading leaves them as they were.
        if (typeof(UnityEngine.Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t) || typeof(IEnumerator).IsAssignableFrom(t))
        {
            return true;
        }
        if (t.Assembly == engineAssembly && !t.IsValueType)
        {
            return true;
        }
        if (t.IsArray)
        {
            return IsSkippedType(t.GetElementType());
        }
        if (t.IsGenericType)
        {
            foreach (Type argument in t.GetGenericArguments())
            {
                if (IsSkippedType(argument))
                {
                    return true;
                }
            }
        }
        return false;
    }
}
