/*
 * Raises PropertyChanging and PropertyChanged for any object by reading the event's backing
 * delegate field through reflection. It then invokes each subscribed handler with event args that
 * also carry a tuple. The FieldInfo for each runtime type is found by walking the base-type chain
 * and is cached per type in two lock-guarded dictionaries. Every handler runs even when earlier
 * ones throw, and their inner exceptions are rethrown together as one AggregateException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace UiPath.StudioWeb.StudioCommon.JitCustomTypes.Compiler
{
    internal static class CodeGenHelper_bce574d32a4845c4b02032e8f265cf76
    {
        /// <summary>
        /// Maps a runtime type to the non-public PropertyChanging field found on it or a base type;
        /// null results are cached too, so a type without the field is not searched again.
        /// </summary>
        private static readonly Dictionary<Type, FieldInfo> PropertyChangingCache
            = new();
        
        private static readonly Dictionary<Type, FieldInfo> PropertyChangedCache
            = new();

        private static FieldInfo GetPropertyChangingField(object source)
        {
            var type = source.GetType();
            FieldInfo ret;
            // The lock is released during the reflection walk, so two threads may search the same
            // type at once; both then store the same FieldInfo.
            lock (PropertyChangingCache)
            {
                if (PropertyChangingCache.TryGetValue(type, out ret))
                {
                    return ret;
                }
            }

            // Walks up from the runtime type because GetField with NonPublic and Instance does not
            // return private fields declared on base classes; a subclass of the declaring type
            // finds the field on the second pass.
            while (type != null)
            {
                ret = type.GetField(nameof(INotifyPropertyChanging.PropertyChanging),
                    BindingFlags.NonPublic | BindingFlags.Instance);
                if (ret is not null)
                {
                    break;
                }

                type = type.BaseType;
            }
            lock (PropertyChangingCache)
            {
                PropertyChangingCache[source.GetType()] = ret;
            }
            return ret;
        }

        private static FieldInfo GetPropertyChangedField(object source)
        {
            var type = source.GetType();
            FieldInfo ret;
            lock (PropertyChangedCache)
            {
                if (PropertyChangedCache.TryGetValue(type, out ret))
                {
                    return ret;
                }
            }

            while (type != null)
            {
                ret = type.GetField(nameof(INotifyPropertyChanged.PropertyChanged),
                    BindingFlags.NonPublic | BindingFlags.Instance);
                if (ret is not null)
                {
                    break;
                }

                type = type.BaseType;
            }
            lock (PropertyChangedCache)
            {
                PropertyChangedCache[source.GetType()] = ret;
            }
            return ret;
        }

        public static void OnPropertyChanging(
            object source, 
            string propertyName, 
            System.Runtime.CompilerServices.ITuple tuple)
        {
            var changing = GetPropertyChangingField(source);
            // With no backing field nothing can be subscribed, and a null delegate means no
            // subscribers; either way the call does nothing.
            if (changing is null) return;
            
            var handler = (MulticastDelegate)changing.GetValue(source);
            if (handler == null) return;

            var exceptions = new List<Exception>();
            // Invoking each handler separately, rather than the multicast delegate as a whole,
            // keeps one throwing handler from stopping the later ones.
            foreach (var handlerInstance in handler.GetInvocationList())
            {
                try
                {
                    // Each handler gets a fresh args object with the property name and tuple;
                    // reflection wraps handler exceptions in TargetInvocationException, which is
                    // unwrapped below.
                    handlerInstance.Method.Invoke(handlerInstance.Target, new object[]
                    {
                        source, new PropertyChangingEventArgs_bce574d32a4845c4b02032e8f265cf76(propertyName, tuple)
                    });
                }
                catch (TargetInvocationException ex)
                {
                    exceptions.Add(ex.InnerException);
                }
            }
            if (exceptions.Count > 0)
            {
                // Thrown only after every handler has run.
                throw new AggregateException(exceptions);
            }
        }

        public static void OnPropertyChanged(
            object source, 
            string propertyName, 
            System.Runtime.CompilerServices.ITuple tuple)
        {
            var changed = GetPropertyChangedField(source);
            if (changed is null) return;
            
            var handler = (MulticastDelegate)changed.GetValue(source);
            if (handler == null) return;

            var exceptions = new List<Exception>();
            foreach (var handlerInstance in handler.GetInvocationList())
            {
                try
                {
                    handlerInstance.Method.Invoke(handlerInstance.Target, new object[]
                    {
                        source, new PropertyChangedEventArgs_bce574d32a4845c4b02032e8f265cf76(propertyName, tuple)
                    });
                }
                catch (TargetInvocationException ex)
                {
                    exceptions.Add(ex.InnerException);
                }
            }
            if (exceptions.Count > 0)
            {
                throw new AggregateException(exceptions);
            }
        }
    }
}
