/*
 * Identifies a method by name and ordered parameter types, and orders signatures so they can key
 * Client's sorted method map. Call builds one from value types and Method from declared types;
 * equal signatures compare as 0.
 */
using System;
using System.Collections.Generic;

namespace TALVEVIK.RPC
{

    public class MethodSig : IComparable<MethodSig>
    {
        private string methodName;
        private Vector<Type.TypeDef> paramTypes = new Vector<Type.TypeDef>();

        public MethodSig()
        {
        }

        public MethodSig(string methodName)
        {
            this.methodName = methodName;
        }

        // Checks name exists
        public bool IsValid()
        {
            return (methodName != null && methodName.Length > 0);
        }

        public string GetMethodName()
        {
            return methodName;
        }

        public Vector<Type.TypeDef> GetParamTypes()
        {
            return paramTypes;
        }

        public MethodSig AddParamType(Type.TypeDef paramType)
        {
            paramTypes.Add(paramType);
            return this;
        }

        /// <summary>
        /// Orders first by name using string.CompareTo, then by parameter types in enum order, then
        /// by count with the shorter list first. Example: f(int) against f(int,string) agrees on
        /// int, then runs out first and returns -1. Both names must be non-null.
        /// </summary>
        public int CompareTo(MethodSig other)
        {
            int cmp = methodName.CompareTo(other.methodName);
            if (cmp < 0)
                return -1;
            if (cmp > 0)
                return +1;
            IEnumerator<Type.TypeDef> typeExpectedEnumerator = paramTypes.GetEnumerator();
            IEnumerator<Type.TypeDef> typeCheckEnumerator = other.paramTypes.GetEnumerator();
            bool typeExpectedOK = typeExpectedEnumerator.MoveNext();
            bool typeCheckOK = typeCheckEnumerator.MoveNext();
            while (typeExpectedOK && typeCheckOK)
            {
                if (typeExpectedEnumerator.Current < typeCheckEnumerator.Current)
                    return -1;
                if (typeExpectedEnumerator.Current > typeCheckEnumerator.Current)
                    return +1;
                typeExpectedOK = typeExpectedEnumerator.MoveNext();
                typeCheckOK = typeCheckEnumerator.MoveNext();
            }
            if (!typeExpectedOK && typeCheckOK)
                return -1;
            if (typeExpectedOK && !typeCheckOK)
                return +1;
            return 0;
        }

        /// <summary>
        /// Produces the form used in error messages, such as add(int,string).
        /// </summary>
        public override string ToString()
        {
            string s = methodName + "(";
            bool first = true;
            foreach (Type.TypeDef paramType in paramTypes)
            {
                if (!first)
                    s += ",";
                s += Type.TypeToString(paramType);
                first = false;
            }
            s += ")";
            return s;
        }
    }
}
