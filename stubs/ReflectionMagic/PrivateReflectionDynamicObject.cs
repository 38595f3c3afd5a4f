// Stand-in for the ReflectionMagic library: AsDynamic() wraps an object so that its members,
// private ones included, are read and written by name at run time. What a member read returns
// is wrapped again; RealObject gives the wrapped object back, and a cast converts to it.
using System.Dynamic;
using System.Reflection;

namespace ReflectionMagic
{
    public static class PrivateReflectionUsingDynamicExtensions
    {
        /// <summary>
        /// Every non-null value is wrapped, primitives and strings included, so reading an int or
        /// string member gives a wrapper that must be cast or read through RealObject;
        /// ReflectionMagic hands primitives and strings back unwrapped.
        /// </summary>
        public static dynamic AsDynamic(this object o) =>
            o == null || o is PrivateReflectionDynamicObject ? o : new PrivateReflectionDynamicObject(o);
    }

    public sealed class PrivateReflectionDynamicObject : DynamicObject
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal PrivateReflectionDynamicObject(object realObject)
        {
            RealObject = realObject;
        }

        public object RealObject { get; }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            if (binder.Name == nameof(RealObject))
            {
                result = RealObject;
                return true;
            }

            for (var type = RealObject.GetType(); type != null; type = type.BaseType)
            {
                var property = type.GetProperty(binder.Name, Flags | BindingFlags.DeclaredOnly);
                if (property != null && property.GetIndexParameters().Length == 0)
                {
                    result = property.GetValue(RealObject).AsDynamic();
                    return true;
                }

                var field = type.GetField(binder.Name, Flags | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    result = field.GetValue(RealObject).AsDynamic();
                    return true;
                }
            }

            throw new MissingMemberException(RealObject.GetType().FullName, binder.Name);
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            value = Unwrap(value);
            for (var type = RealObject.GetType(); type != null; type = type.BaseType)
            {
                var property = type.GetProperty(binder.Name, Flags | BindingFlags.DeclaredOnly);
                if (property != null && property.GetIndexParameters().Length == 0)
                {
                    property.SetValue(RealObject, value);
                    return true;
                }

                var field = type.GetField(binder.Name, Flags | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    field.SetValue(RealObject, value);
                    return true;
                }
            }

            throw new MissingMemberException(RealObject.GetType().FullName, binder.Name);
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            var values = args.Select(Unwrap).ToArray();
            for (var type = RealObject.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethods(Flags | BindingFlags.DeclaredOnly).FirstOrDefault(m =>
                    m.Name == binder.Name && Accepts(m.GetParameters(), values));
                if (method != null)
                {
                    result = method.Invoke(RealObject, values).AsDynamic();
                    return true;
                }
            }

            throw new MissingMethodException(RealObject.GetType().FullName, binder.Name);
        }

        public override bool TryConvert(ConvertBinder binder, out object result)
        {
            result = RealObject;
            return binder.Type.IsInstanceOfType(RealObject);
        }

        public override string ToString() => RealObject.ToString();

        private static object Unwrap(object value) => value is PrivateReflectionDynamicObject wrapper ? wrapper.RealObject : value;

        private static bool Accepts(ParameterInfo[] parameters, object[] values) =>
            parameters.Length == values.Length && parameters.Zip(values).All(p =>
                p.Second == null ? !p.First.ParameterType.IsValueType : p.First.ParameterType.IsInstanceOfType(p.Second));
    }
}
