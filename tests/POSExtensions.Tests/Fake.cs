using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace POSExtensions.Tests
{
    /// <summary>
    /// A test object for a POS contract interface (the engine's ITransaction): properties read
    /// what Set gave them (else their type's default), events keep their handlers for Raise, other
    /// calls do nothing.
    /// </summary>
    public class Fake<T> : RealProxy, IRemotingTypeInfo where T : class
    {
        private static Assembly presentationCore;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly Dictionary<string, Delegate> handlers = new Dictionary<string, Delegate>();

        /// <summary>
        /// Mono has no WPF, and ITransaction names one WPF type (LicenseStatusVisibility is a
        /// System.Windows.Visibility), without which no object of the contract can be made: here
        /// PresentationCore resolves to an assembly that holds that enum alone.
        /// </summary>
        static Fake()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                if (!e.Name.StartsWith("PresentationCore,"))
                    return null;
                if (presentationCore == null)
                {
                    var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(e.Name), AssemblyBuilderAccess.Run);
                    var visibility = assembly.DefineDynamicModule("PresentationCore").DefineEnum("System.Windows.Visibility", TypeAttributes.Public, typeof(byte));
                    visibility.DefineLiteral("Visible", (byte)0);
                    visibility.DefineLiteral("Hidden", (byte)1);
                    visibility.DefineLiteral("Collapsed", (byte)2);
                    visibility.CreateType();
                    presentationCore = assembly;
                }
                return presentationCore;
            };
        }

        public Fake() : base(typeof(T))
        {
            Object = (T)GetTransparentProxy();
        }

        public T Object { get; }

        public string TypeName { get; set; } = typeof(T).FullName;

        public Fake<T> Set(string property, object value)
        {
            values[property] = value;
            return this;
        }

        public void Raise(string @event, params object[] args)
        {
            if (handlers.TryGetValue(@event, out var handler) && handler != null)
                handler.DynamicInvoke(args);
        }

        public bool CanCastTo(Type fromType, object o)
        {
            return fromType.IsAssignableFrom(typeof(T));
        }

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            string name = call.MethodName;
            object result = null;
            if (name.StartsWith("add_"))
            {
                handlers.TryGetValue(name.Substring(4), out var handler);
                handlers[name.Substring(4)] = Delegate.Combine(handler, (Delegate)call.Args[0]);
            }
            else if (name.StartsWith("remove_"))
            {
                handlers.TryGetValue(name.Substring(7), out var handler);
                handlers[name.Substring(7)] = Delegate.Remove(handler, (Delegate)call.Args[0]);
            }
            else if (name.StartsWith("set_"))
            {
                values[name.Substring(4)] = call.Args[0];
            }
            else if (!(name.StartsWith("get_") && values.TryGetValue(name.Substring(4), out result)))
            {
                var returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                result = returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
            }
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
