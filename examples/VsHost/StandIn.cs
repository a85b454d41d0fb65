// VsHost: a stand-in of one of Visual Studio's service interfaces. The members VsHost answers are
// given as functions of the call's arguments (they set out and ref arguments in the array); any other
// member is reported as not there yet: one that returns an HRESULT returns E_NOTIMPL, any other
// throws NotImplementedException.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Microsoft.VisualStudio;

namespace VsHost
{
    sealed class StandIn : RealProxy, IRemotingTypeInfo
    {
        private readonly Type type;
        private readonly Dictionary<string, Func<object[], object>> members = new Dictionary<string, Func<object[], object>>();
        private Type[] interfaces;

        private StandIn(Type type)
            : base(type)
        {
            this.type = type;
        }

        /// <summary>
        /// A stand-in of T that answers the members given (a property by get_Name).
        /// </summary>
        public static T Of<T>(params (string name, Func<object[], object> answer)[] members)
        {
            return Of<T>(Type.EmptyTypes, members);
        }

        /// <summary>
        /// A stand-in of T that is also of other interfaces (as a COM object answers QueryInterface
        /// for each of its interfaces), answering the members given.
        /// </summary>
        public static T Of<T>(Type[] interfaces, params (string name, Func<object[], object> answer)[] members)
        {
            StandIn standIn = new StandIn(typeof(T));
            standIn.interfaces = interfaces;
            foreach (var member in members)
            {
                standIn.members[member.name] = member.answer;
            }
            return (T)standIn.GetTransparentProxy();
        }

        // As a COM object does (QueryInterface by IID), the stand-in casts to its interface, to those
        // that one derives from, to any other declaration of the same interface (e.g. _DTE and DTE)
        // and to another interface whose members it all answers (e.g. DTE's IServiceProvider).
        public string TypeName
        {
            get { return this.type.FullName; }
            set { }
        }

        public bool CanCastTo(Type fromType, object o)
        {
            return fromType.IsAssignableFrom(this.type) || (fromType.IsInterface && fromType.GUID == this.type.GUID)
                || this.interfaces.Any(i => fromType.IsAssignableFrom(i))
                || (fromType.IsInterface && fromType.GetMethods().All(m => this.members.ContainsKey(m.Name)));
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            MethodInfo method = (MethodInfo)call.MethodBase;
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = (object[])call.Args.Clone();
            // Out arguments start as their type's default (remoting wants a value back for each).
            for (int i = 0; i < args.Length; i++)
            {
                Type argType = parameters[i].ParameterType;
                if (args[i] == null && parameters[i].IsOut && argType.IsByRef && argType.GetElementType().IsValueType)
                {
                    args[i] = Activator.CreateInstance(argType.GetElementType());
                }
                else if (args[i] == null && parameters[i].IsOut && argType.IsArray)
                {
                    args[i] = Array.CreateInstance(argType.GetElementType(), 0);
                }
            }
            Func<object[], object> member;
            if (!this.members.TryGetValue(call.MethodName, out member))
            {
                string missing = "VsHost: " + method.DeclaringType.Name + "." + call.MethodName + " is not there yet";
                Console.Error.WriteLine(missing);
                if (method.ReturnType != typeof(int))
                {
                    return new ReturnMessage(new NotImplementedException(missing), call);
                }
                member = a => VSConstants.E_NOTIMPL;
            }
            try
            {
                object result = member(args);
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
            catch (Exception e)
            {
                return new ReturnMessage(e, call);
            }
        }
    }
}
