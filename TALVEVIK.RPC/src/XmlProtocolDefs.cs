/*
 * Names the XML elements, attributes and type strings of the RPC wire format, and the error codes
 * a method response may carry.
 */
namespace TALVEVIK.RPC
{
	public class XmlProtocolDefs
	{
		// Value
		public const string LCNRPC_XMLPROTOCOL_VALUE = "V";
		/// <summary>
		/// Value.CreateXmlElement writes elements with this name and type attribute;
		/// LoadFromXmlElement rejects any other element name.
		/// </summary>
		public const string LCNRPC_XMLPROTOCOL_VALUE_TYPEATTR = "t";

		// Value types
		public const string LCNRPC_XMLPROTOCOL_VALUE_TYPE_VOID = "void";
		public const string LCNRPC_XMLPROTOCOL_VALUE_TYPE_STRING = "str";
		public const string LCNRPC_XMLPROTOCOL_VALUE_TYPE_INT = "int";
		public const string LCNRPC_XMLPROTOCOL_VALUE_TYPE_BOOL = "bool";
		public const string LCNRPC_XMLPROTOCOL_VALUE_TYPE_FLOAT = "fl";
		public const string LCNRPC_XMLPROTOCOL_VALUE_TYPE_STRUCT = "stct";
		public const string LCNRPC_XMLPROTOCOL_VALUE_TYPE_ARRAY = "array";
		public const string LCNRPC_XMLPROTOCOL_VALUE_TYPE_BYTES = "bytes";
		public const string LCNRPC_XMLPROTOCOL_VALUE_TYPE_DATETIME = "dt";

		// Struct member
		public const string LCNRPC_XMLPROTOCOL_STRUCTMEMBER = "M";
		public const string LCNRPC_XMLPROTOCOL_STRUCTMEMBER_NAMEATTR = "n";

		// Method call
		public const string LCNRPC_XMLPROTOCOL_CALL = "C";
		/// <summary>
		/// Shares the name n with the struct member name attribute, but sits on call elements
		/// instead.
		/// </summary>
		public const string LCNRPC_XMLPROTOCOL_CALL_METHODNAMEATTR = "n";
		public const string LCNRPC_XMLPROTOCOL_METHODRESPONSE = "R";
		public const string LCNRPC_XMLPROTOCOL_METHODRESPONSE_ISEXCEPTIONATTR = "e";
		public const string LCNRPC_XMLPROTOCOL_METHODRESPONSE_EXCEPTION_ERRORCODEATTR = "c";
		/// <summary>
		/// Same name t as the value type attribute, but used on response elements.
		/// </summary>
		public const string LCNRPC_XMLPROTOCOL_METHODRESPONSE_EXCEPTION_ERRORTEXTATTR = "t";
		/// <summary>
		/// Codes below USER (1000) are protocol errors; see ISLCNRPCEXCEPTION.
		/// </summary>
		public const int LCNRPC_XMLPROTOCOL_EXCEPTION_ERRORINVALIDSIGNATURE = 100;
		public const int LCNRPC_XMLPROTOCOL_EXCEPTION_ERRORINVALIDRETURNTYPE = 101;
		public const int LCNRPC_XMLPROTOCOL_EXCEPTION_ERRORMETHODNOTFOUND = 102;
		public const int LCNRPC_XMLPROTOCOL_EXCEPTION_ERRORCALLCANCELED = 103;
		public const int LCNRPC_XMLPROTOCOL_EXCEPTION_USER = 1000;

		/// <summary>
		/// True for protocol codes: 102 gives true, while 1000 and above give false.
		/// </summary>
		public static bool ISLCNRPCEXCEPTION( int x ) {
			return x < LCNRPC_XMLPROTOCOL_EXCEPTION_USER;
		}
	}
}
