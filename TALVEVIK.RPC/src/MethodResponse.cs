/*
 * Carries a method's result, or an error flagged as an exception, and converts it to and from the
 * wire element R with attribute e, the call id and one V child. CreateException builds errors as a
 * struct value holding the code under c and the text under t.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace TALVEVIK.RPC
{
    public class MethodResponse
    {
        private bool isException;
        private Value returnValue;
		
		/// <summary>
		/// Holds a default-constructed Value; this is what ExecuteCall receives before a method
		/// fills it in.
		/// </summary>
		public MethodResponse()
		{
			isException = false;
			returnValue = new Value();
		}

		public MethodResponse(Value returnValue)
		{
			isException = false;
			this.returnValue = returnValue;
		}

		public MethodResponse(Value returnValue, bool isException)
		{
			this.isException = isException;
			this.returnValue = returnValue;
		}

		public bool IsException()
		{
			return isException;
		}

		public Value GetReturnValue()
		{
			return returnValue;
		}

		public void Set(bool isException, Value returnValue)
		{
			this.isException = isException;
			this.returnValue = returnValue;
		}

		public XmlElement CreateXmlElement(XmlDocument xmlDoc, int callId)
		{
			XmlElement xmlElementResponse = xmlDoc.CreateElement("R");
			xmlElementResponse.SetAttribute("e", (isException) ? "1" : "0");
			xmlElementResponse.SetAttribute("id", callId.ToString());
			XmlElement xmlElementReturnValue = returnValue.CreateXmlElement(xmlDoc);
			if (xmlElementReturnValue == null)
				return null;
			xmlElementResponse.AppendChild(xmlElementReturnValue);
			return xmlElementResponse;
		}

		/// <summary>
		/// Rejects an element that lacks e or a V child. Any e other than 1 loads as a normal
		/// result, and isException is set only after the value has loaded.
		/// </summary>
		public bool LoadFromXmlElement(XmlElement xmlElement)
		{
			if (xmlElement.Name != "R")
				return false;

			String exceptionString = xmlElement.GetAttribute("e");
			if (exceptionString.Length == 0)
				return false;

			XmlElement vXmlElement = (XmlElement)xmlElement.SelectSingleNode("V");
			if (vXmlElement == null)
				return false;
			returnValue = new Value();
			if (!returnValue.LoadFromXmlElement(vXmlElement))
				return false;

			isException = exceptionString == "1";
			return true;
		}

		public static MethodResponse CreateException(int errorCode, string errorText)
		{
			return new MethodResponse(
					new Value(
						new Map<string, Value>()
						{
							{ "c", new Value(errorCode) },
							{ "t", new Value(errorText) }
						}
					), true
			);
		}
    }
}
