/*
 * Describes a method that the other side can call: its name, its named and typed parameters, its
 * return type, and the delegate that does the work. ParamsCreator builds the parameter list by
 * chaining the | operator, and CreateSig turns that list into the key Client registers the method
 * under. ExecuteCall binds incoming values to parameter names by position, runs the delegate and
 * checks the type it returns.
 */
using System;
using System.Collections.Generic;

namespace TALVEVIK.RPC
{

    public  class Param
    {
        private string name;
        private Type.TypeDef type;

        public Param(string name, Type.TypeDef type)
        {
            this.name = name;
            this.type = type;
        }

        public string GetParamName() { return name; }
        public Type.TypeDef GetParamType() { return type; }
    }

    public class ParamsCreator
    {

        public ParamsCreator()
        {
        }

        /// <summary>
        /// Returns the builder's own list, not a copy, so later AddParam calls change it.
        /// </summary>
        public Vector<Param> Get()
        {
            return parameters;
        }

        public ParamsCreator AddParam(Param parameter)
        {
            parameters.Add(parameter);
            return this;
        }

        /// <summary>
        /// Lets a list be written as new ParamsCreator() | p1 | p2, where each step adds one Param
        /// and returns the same builder.
        /// </summary>
        public static ParamsCreator operator |(ParamsCreator obj, Param parameter)
        {
            return obj.AddParam(parameter);
        }

        private Vector<Param> parameters = new Vector<Param>();
    }

    public class Method
    {
        private string methodName;
        private Vector<Param> parameters;
        private Type.TypeDef returnType;
        private MethodDelegate methodDelegate = null;

        public Method(string methodName, Vector<Param> parameters, Type.TypeDef returnType, MethodDelegate methodDelegate)
        {
            this.methodName = methodName;
            this.parameters = parameters;
            this.returnType = returnType;
            this.methodDelegate = methodDelegate;
        }

        public string GetMethodName()
        {
            return methodName;
        }

        public Vector<Param> GetParams()
        {
            return parameters;
        }

        public Type.TypeDef GetReturnType()
        {
            return returnType;
        }

        public MethodSig CreateSig()
        {
            MethodSig sig = new MethodSig(methodName);
            foreach (Param p in parameters)
                sig.AddParamType(p.GetParamType());
            return sig;
        }

        /// <summary>
        /// Values pair with parameters in order while each value's type equals its parameter's
        /// type, and the delegate runs only if both sequences end together. Example: parameters
        /// (a:int, b:string) with values (int, int) stop at the second pair with values left over,
        /// giving an invalid-signature response that shows both signatures.
        /// </summary>
        public MethodResponse ExecuteCall(Vector<Value> paramValues)
        {
            // Check signature
            MethodSig sig = new MethodSig(methodName);
            foreach (Value v in paramValues)
                sig.AddParamType(v.GetValueType());

            // Create method parameter mapping
            Map<string, Value> paramMapping = new Map<string, Value>();
            IEnumerator<Value> valueEnumerator = paramValues.GetEnumerator();
            IEnumerator<Param> paramEnumerator = parameters.GetEnumerator();
            bool valueOK = valueEnumerator.MoveNext();
            bool paramOK = paramEnumerator.MoveNext();
            while (valueOK && paramOK && valueEnumerator.Current.GetValueType() == paramEnumerator.Current.GetParamType())
            {
                // Two parameters with the same name make Add throw; when this runs through
                // AClient, that becomes a canceled-call error response.
                paramMapping.Add(paramEnumerator.Current.GetParamName(), valueEnumerator.Current);
                valueOK = valueEnumerator.MoveNext();
                paramOK = paramEnumerator.MoveNext();
            }

            if (!valueOK && !paramOK)
            {
                MethodResponse response = methodDelegate(paramMapping);
                // An exception response passes through unchecked. Otherwise the returned value's
                // type must equal returnType, so a method declared TVOID must return a void value.
                if (!response.IsException() && response.GetReturnValue().GetValueType() != returnType)
                    return MethodResponse.CreateException(XmlProtocolDefs.LCNRPC_XMLPROTOCOL_EXCEPTION_ERRORINVALIDRETURNTYPE, "Invalid type returned by call \"" + methodName + "\".\n" + "Wanted: \"" + Type.TypeToString(returnType) + "\"\n" + "Got:    \"" + Type.TypeToString(response.GetReturnValue().GetValueType()) + "\"");
                return response;
            }
            else
                return MethodResponse.CreateException(XmlProtocolDefs.LCNRPC_XMLPROTOCOL_EXCEPTION_ERRORINVALIDSIGNATURE, "Invalid signature in call.\n" + "Wanted: \"" + CreateSig() + "\"\n" + "Got:    \"" + sig + "\"");
        }

        public Method Clone()
        {
            // The copy is shallow: it shares the same Param objects and the same delegate targets.
            return new Method(methodName, (Vector<Param>)parameters.Clone(), returnType, (MethodDelegate)methodDelegate.Clone());
        }

        /// <summary>
        /// The map holds each parameter's value under its declared name.
        /// </summary>
        public delegate MethodResponse MethodDelegate(Map<string, Value> paramValues);
    }
}
