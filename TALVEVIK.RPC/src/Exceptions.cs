/*
 * Defines the library's exception types; each carries only the context passed to its constructor.
 */
using System;
using System.Collections.Generic;

namespace TALVEVIK.RPC
{

    /// <summary>
    /// Thrown by the TCP transport when the connection is marked closed or a socket operation
    /// fails; AClient answers it with OnConnectionLost.
    /// </summary>
    public class TransportException : Exception
    {
        public TransportException()
            : base()
        {
        }
    }

    public class ValueByNameNotFoundException : Exception
    {
        Dictionary<string, Value> nvm;
        string name;

        public ValueByNameNotFoundException(Dictionary<string, Value> nvm, string name)
        {
            this.nvm = nvm;
            this.name = name;
        }

        public Dictionary<string, Value> GetNVM()
        {
            return nvm;
        }

        public string GetName()
        {
            return name;
        }
    }

    public class InvalidTypeException : Exception
    {
        Type.TypeDef type;
        string methodName;

        public InvalidTypeException(Type.TypeDef type, string methodName)
        {
            this.type = type;
            this.methodName = methodName;
        }

        public Type.TypeDef GetTheType()
        {
            return type;
        }

        public string GetMethodName()
        {
            return methodName;
        }
    }

    /// <summary>
    /// Marks an internal condition that is not expected to occur; several checks in AClient throw
    /// it only in debug mode.
    /// </summary>
    public class AssertionFailedException : Exception
    {
        public AssertionFailedException()
            : base()
        {
        }
    }
}
