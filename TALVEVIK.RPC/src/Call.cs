/*
 * Holds one RPC call, a method name and its parameter values, and converts it to and from the wire
 * element C. That element carries the name in attribute n, the id in attribute id, and one V child
 * per parameter. AClient builds the element for outgoing calls, and for incoming ones loads it and
 * hands it to ExecuteCall, where CreateSig yields the lookup key from the values' types.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace TALVEVIK.RPC
{
    public class Call
    {
        private string methodName;
        private Vector<Value> paramValues;

        public Call()
        {
            paramValues = new Vector<Value>();
        }

        public Call(string methodName, Vector<Value> paramValues)
        {
            this.methodName = methodName;
            this.paramValues = paramValues;
        }

        // Checks name exists
        public bool IsValid()
        {
            // False while methodName is null, as it is after the parameterless constructor until a
            // load sets it.
            return (methodName != null && methodName.Length > 0);
        }

        public string GetMethodName()
        {
            return methodName;
        }

        public Vector<Value> GetParamValues()
        {
            return paramValues;
        }

        /// <summary>
        /// The signature is built from the actual value types, so it matches a registered Method
        /// only when the count and every type agree.
        /// </summary>
        public MethodSig CreateSig()
        {
            MethodSig sig = new MethodSig(methodName);
            foreach (Value p in paramValues)
                sig.AddParamType(p.GetValueType());
            return sig;
        }

        /// <summary>
        /// Returns null if any parameter cannot be serialised, so the caller never receives a
        /// partial element.
        /// </summary>
        public XmlElement CreateXmlElement(XmlDocument xmlDoc, int callId)
        {
            XmlElement xmlElementCall = xmlDoc.CreateElement("C");
            xmlElementCall.SetAttribute("n", methodName);
            xmlElementCall.SetAttribute("id", callId.ToString());
            foreach (Value param in paramValues)
            {
                XmlElement xmlElementParam = param.CreateXmlElement(xmlDoc);
                if (xmlElementParam == null)
                    return null;
                xmlElementCall.AppendChild(xmlElementParam);
            }
            return xmlElementCall;
        }

        /// <summary>
        /// Only direct V children are read, and values are appended to the current list. Loading
        /// stops with false at the first invalid value, after methodName and the earlier values are
        /// already set.
        /// </summary>
        public bool LoadFromXmlElement(XmlElement xmlElement)
        {
            if (xmlElement.Name != "C")
                return false;

            String n = xmlElement.GetAttribute("n");
            if (n.Length == 0)
                return false;
            methodName = n;

            XmlNodeList vXmlNodeList = xmlElement.SelectNodes("V");
            foreach (XmlNode xmlNode in vXmlNodeList)
            {
                Value value = new Value();
                if (!value.LoadFromXmlElement((XmlElement)xmlNode))
                    return false;
                paramValues.Add(value);
            }
            return true;
        }
    }
}
