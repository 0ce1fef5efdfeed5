/*
 * Holds one dynamically typed RPC value and converts it to and from an XML element. A Value wraps
 * a private AValueData subclass, one per kind: void, string, int, bool, float, struct, array,
 * bytes and date-time. The constructor or implicit conversion used picks the subclass. The typed
 * getters check the kind before casting and throw InvalidTypeException on a mismatch.
 * CreateXmlElement writes a value element with a type attribute and lets the data subclass fill in
 * its content, recursing through struct members and array items. LoadFromXmlElement reverses this
 * and replaces the data only when the whole element parses.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TALVEVIK.RPC
{
	public class Value
	{
		/// <summary>
		/// The default constructor yields a void value, which LoadFromXmlElement can then
		/// overwrite; ValuesCreator refuses to add such a value.
		/// </summary>
		public Value() {
			data = new ValueDataVoid();
		}
		public Value(string value) {
			data = new ValueDataString(value);
		}
		public static implicit operator Value(string value) {
			return new Value(value);
		}
		public Value(Map<string, Value> structValues) {
			data = new ValueDataStruct(structValues);
		}
		public static implicit operator Value(Map<string, Value> structValues) {
			return new Value(structValues);
		}
		public Value(Vector<Value> arrayValues) {
			data = new ValueDataArray(arrayValues);
		}
		public static implicit operator Value(Vector<Value> arrayValues) {
			return new Value(arrayValues);
		}
		public Value(byte[] bytes) {
			data = new ValueDataBytes(bytes);
		}
		public static implicit operator Value(byte[] bytes) {
			return new Value(bytes);
		}
		public Value(DateTime value) {
			data = new ValueDataDateTime(value);
		}
		public static implicit operator Value(DateTime value) {
			return new Value(value);
		}
		public Value(int value) {
			data = new ValueDataInt(value);
		}
		public static implicit operator Value(int value) {
			return new Value(value);
		}
		public Value(bool value) {
			data = new ValueDataBool(value);
		}
		public static implicit operator Value(bool value) {
			return new Value(value);
		}
		public Value(double value) {
			data = new ValueDataFloat(value);
		}
		public static implicit operator Value(double value) {
			return new Value(value);
		}
		/// <summary>
		/// Copies through Assign, which clones other's data; since this object is new, the
		/// self-assignment check there never matches, so the clone always happens. Throws
		/// AssertionFailedException if other has no data.
		/// </summary>
		public Value(Value other) {
			Assign(other);
		}

		/// <summary>
		/// Every getter below repeats this null guard and compares this kind before casting data,
		/// so their casts cannot fail.
		/// </summary>
		public Type.TypeDef GetValueType() {
			if (data == null) {
				throw new AssertionFailedException();
			}

			return data.GetValueDataType();
		}

		/// <summary>
		/// This is an overload, not an override of object.Equals, so == on two Values still
		/// compares references. The data subclasses compare kinds first, so an int 1 and a float
		/// 1.0 are unequal.
		/// </summary>
		public bool Equals( [SuppressMessage( "Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0" )] Value other ) {
			if ( data == null || other.data == null ) {
				throw new AssertionFailedException();
			}

			return data.Equals( other.data );
		}

		public String GetAsString() {
			if ( data == null ) {
				throw new AssertionFailedException();
			}

			if ( GetValueType() != Type.TypeDef.TSTRING ) {
				throw new InvalidTypeException( GetValueType(), "GetAsStringA" );
			}

			return ( (ValueDataString)data ).Value;
		}

		public int GetAsInt() {
			if ( data == null ) {
				throw new AssertionFailedException();
			}

			if ( GetValueType() != Type.TypeDef.TINT ) {
				throw new InvalidTypeException( GetValueType(), "GetAsInt" );
			}

			return ( (ValueDataInt)data ).Value;
		}

		public bool GetAsBool() {
			if ( data == null ) {
				throw new AssertionFailedException();
			}

			if ( GetValueType() != Type.TypeDef.TBOOL ) {
				throw new InvalidTypeException( GetValueType(), "GetAsBool" );
			}

			return ( (ValueDataBool)data ).Value;
		}

		public double GetAsFloat() {
			if ( data == null ) {
				throw new AssertionFailedException();
			}

			if ( GetValueType() != Type.TypeDef.TFLOAT ) {
				throw new InvalidTypeException( GetValueType(), "GetAsFloat" );
			}

			return ( (ValueDataFloat)data ).Value;
		}

		/// <summary>
		/// Returns what Clone yields for the stored map rather than the stored reference;
		/// GetAsArray does the same with the vector, and GetAsBytes hands back a cloned byte array.
		/// </summary>
		public Map<String, Value> GetAsStruct() {
			if ( data == null ) {
				throw new AssertionFailedException();
			}

			if ( GetValueType() != Type.TypeDef.TSTRUCT ) {
				throw new InvalidTypeException( GetValueType(), "GetAsStruct" );
			}

			return (Map<String, Value>)( (ValueDataStruct)data ).Value.Clone();
		}

		public Vector<Value> GetAsArray() {
			if ( data == null ) {
				throw new AssertionFailedException();
			}

			if ( GetValueType() != Type.TypeDef.TARRAY ) {
				throw new InvalidTypeException( GetValueType(), "GetAsArray" );
			}

			return (Vector<Value>)( (ValueDataArray)data ).Value.Clone();
		}

		public byte[] GetAsBytes() {
			if ( data == null ) {
				throw new AssertionFailedException();
			}

			if ( GetValueType() != Type.TypeDef.TBYTES ) {
				throw new InvalidTypeException( GetValueType(), "GetAsBytes" );
			}

			return (byte[])( (ValueDataBytes)data ).Value.Clone();
		}

		public DateTime GetAsDateTime() {
			if ( data == null ) {
				throw new AssertionFailedException();
			}

			if ( GetValueType() != Type.TypeDef.TDATETIME ) {
				throw new InvalidTypeException( GetValueType(), "GetAsDateTime" );
			}

			return ( (ValueDataDateTime)data ).Value;
		}

		/// <summary>
		/// Replaces this value's data with a clone of other's and returns this for chaining. The
		/// reference check skips self-assignment, so a.Assign(a) leaves a as it is. other itself
		/// must not be null, because other.data is read before any check.
		/// </summary>
		public Value Assign( [SuppressMessage( "Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0" )]
		                     Value other ) {
			if ( other.data == null ) {
				throw new AssertionFailedException();
			}

			if ( this != other ) {
				data = other.data.Clone();
			}
			return this;
		}

		/// <summary>
		/// Creates the element in xmlDoc but does not attach it; the caller attaches it. It returns
		/// null when FillXmlElement fails, which struct and array data do when a nested element
		/// comes back null, so a failure anywhere in the tree discards the whole element.
		/// </summary>
		public XmlElement CreateXmlElement( XmlDocument xmlDoc ) {
			if ( data == null ) {
				throw new AssertionFailedException();
			}

			XmlElement valueElement = xmlDoc.CreateElement( XmlProtocolDefs.LCNRPC_XMLPROTOCOL_VALUE );
			valueElement.SetAttribute( XmlProtocolDefs.LCNRPC_XMLPROTOCOL_VALUE_TYPEATTR,
			                   Type.TypeToXmlType( GetValueType() ) );

			if ( !data.FillXmlElement( xmlDoc, valueElement ) ) {
				return null;
			}

			return valueElement;
		}

		/// <summary>
		/// Returns false and keeps the current data when the element name is wrong or the type
		/// attribute is missing or empty. It does the same when the kind is not handled or any
		/// nested part fails. GetAttribute returns an empty string for a missing attribute, so both
		/// cases hit the length check.
		/// </summary>
		public bool LoadFromXmlElement( XmlElement xmlElement ) {
			if ( xmlElement.Name != XmlProtocolDefs.LCNRPC_XMLPROTOCOL_VALUE ) {
				return false;
			}

			string s = xmlElement.GetAttribute( XmlProtocolDefs.LCNRPC_XMLPROTOCOL_VALUE_TYPEATTR );
			if ( s.Length == 0 ) {
				return false;
			}

			Type.TypeDef vt = Type.XmlTypeToType( s );

			// Parse, Base64 and cast errors thrown here end in the catch below, so malformed text
			// yields false instead of an exception; e.g. an int element with text 2147483648
			// overflows Int32.Parse and returns false.
			try {
				switch ( vt ) {
					case Type.TypeDef.TVOID:
						data = new ValueDataVoid();
						break;

					case Type.TypeDef.TSTRING:
						data = new ValueDataString( xmlElement.InnerText );
						break;

					case Type.TypeDef.TINT:
						data = new ValueDataInt( Int32.Parse( xmlElement.InnerText ) );
						break;

					case Type.TypeDef.TBOOL:
						// Only the exact text 1 reads as true; 0, true or an empty element all
						// read as false. This matches ValueDataBool, which writes 1 or 0.
						data = new ValueDataBool( xmlElement.InnerText == "1" );
						break;

					case Type.TypeDef.TFLOAT:
						// Invariant culture here and in ValueDataFloat keeps a period as the
						// decimal separator on any machine locale, so 2.5 is written as 2.5 and
						// reads back as 2.5.
						data = new ValueDataFloat( Double.Parse( xmlElement.InnerText,
						                                         System.Globalization.CultureInfo.
						                                         	InvariantCulture.NumberFormat ) );
						break;

					case Type.TypeDef.TSTRUCT:
						Map<string, Value> m = new Map<string, Value>();

						// Selects only direct child member elements, in document order. Each needs
						// a non-empty name attribute and a nested value element; if either is
						// missing, the whole struct fails.
						IEnumerator memberEnumerator = xmlElement.SelectNodes( XmlProtocolDefs.LCNRPC_XMLPROTOCOL_STRUCTMEMBER ).GetEnumerator();
						while ( memberEnumerator.MoveNext() ) {
							s = ( (XmlElement)memberEnumerator.Current ).GetAttribute(
								XmlProtocolDefs.LCNRPC_XMLPROTOCOL_STRUCTMEMBER_NAMEATTR );
							if ( s.Length == 0 ) {
								return false;
							}

							XmlElement ve = (XmlElement)( (XmlElement)memberEnumerator.Current ).SelectSingleNode( XmlProtocolDefs.LCNRPC_XMLPROTOCOL_VALUE );
							if ( ve == null ) {
								return false;
							}

							// Each member is loaded into a fresh Value through this same method,
							// so nested structs and arrays recurse here.
							Value v = new Value();
							if ( !v.LoadFromXmlElement( ve ) ) {
								return false;
							}

							m.Add( s, v );
						}

						data = new ValueDataStruct( m );
						break;

					case Type.TypeDef.TARRAY:
						Vector<Value> l = new Vector<Value>();

						// Items are the direct child value elements; their document order becomes
						// the array order, which is the order ValueDataArray writes them in.
						IEnumerator itemEnumerator = xmlElement.SelectNodes( XmlProtocolDefs.LCNRPC_XMLPROTOCOL_VALUE ).GetEnumerator();
						while ( itemEnumerator.MoveNext() ) {
							Value v = new Value();
							if ( !v.LoadFromXmlElement( (XmlElement)itemEnumerator.Current ) ) {
								return false;
							}

							l.Add( v );
						}

						data = new ValueDataArray( l );
						break;

					case Type.TypeDef.TBYTES:
						// Invalid Base64 text throws a FormatException, which the catch turns into
						// false.
						data = new ValueDataBytes( Convert.FromBase64String( xmlElement.InnerText ) );
						break;

					case Type.TypeDef.TDATETIME:
						// The text comes from ValueDataDateTime, which writes no fractional
						// seconds and no time zone.
						data = new ValueDataDateTime( DateTime.Parse( xmlElement.InnerText ) );
						break;

					default:
						return false;
				}
                
				return true;
			}
			catch ( Exception ) {
			}

			// Reached only through the catch: any exception during parsing is swallowed and
			// reported as false.
			return false;
		}

		/// <summary>
		/// The current payload: set by every constructor, then replaced by Assign and by a
		/// successful LoadFromXmlElement.
		/// </summary>
		private Value.AValueData data;

		/// <summary>
		/// Each subclass stores one kind and supplies four things: a Clone, its TypeDef, content
		/// equality with another AValueData, and code that writes its content into a value element
		/// CreateXmlElement has already made.
		/// </summary>
		private abstract class AValueData
		{
			public abstract Value.AValueData Clone();
			public abstract Type.TypeDef GetValueDataType();
			public abstract bool Equals(Value.AValueData other);
			public abstract bool FillXmlElement( XmlDocument xmlDoc, XmlElement xmlElement );
		}

		/// <summary>
		/// Has no content: FillXmlElement adds nothing, so a void serializes as an empty value
		/// element, and any two voids compare equal.
		/// </summary>
		private class ValueDataVoid : Value.AValueData
		{
			public override Value.AValueData Clone() {
				return new Value.ValueDataVoid();
			}

			public override Type.TypeDef GetValueDataType() {
				return Type.TypeDef.TVOID;
			}

			public override bool Equals(Value.AValueData other) {
				return other.GetValueDataType() == Type.TypeDef.TVOID;
			}

			public override bool FillXmlElement( XmlDocument xmlDoc, XmlElement xmlElement ) {
				return true;
			}
		}

		private class ValueDataString : Value.AValueData
		{
			private String value;

			public String Value {
				get {
					return value;
				}
				set {
					this.value = value;
				}
			}

			public ValueDataString(String value) {
				this.value = value;
			}

			public override Value.AValueData Clone() {
				return new Value.ValueDataString(value);
			}

			public override Type.TypeDef GetValueDataType() {
				return Type.TypeDef.TSTRING;
			}

			/// <summary>
			/// The kind is checked before the cast, so comparing with a non-string returns false
			/// instead of throwing; every Equals below follows this pattern. String == compares
			/// contents.
			/// </summary>
			public override bool Equals(Value.AValueData other) {
				return other.GetValueDataType() == Type.TypeDef.TSTRING &&
				       value == ( (Value.ValueDataString)other ).value;
			}

			public override bool FillXmlElement( XmlDocument xmlDoc, XmlElement xmlElement ) {
				xmlElement.AppendChild( xmlDoc.CreateTextNode( value ) );
				return true;
			}

		}

		private class ValueDataInt : Value.AValueData
		{
			private int value;

			public int Value {
				get {
					return value;
				}
				set {
					this.value = value;
				}
			}

			public ValueDataInt( int value ) {
				this.value = value;
			}

			public override Value.AValueData Clone() {
				return new Value.ValueDataInt( value );
			}

			public override Type.TypeDef GetValueDataType() {
				return Type.TypeDef.TINT;
			}

			public override bool Equals(Value.AValueData other) {
				return other.GetValueDataType() == Type.TypeDef.TINT &&
				       value == ( (Value.ValueDataInt)other ).value;
			}

			public override bool FillXmlElement( XmlDocument xmlDoc, XmlElement xmlElement ) {
				// ToString() here and Int32.Parse on reading both use the current culture.
				xmlElement.AppendChild( xmlDoc.CreateTextNode( value.ToString() ) );
				return true;
			}

		}

		private class ValueDataBool : Value.AValueData
		{
			private bool value;

			public bool Value {
				get {
					return value;
				}
				set {
					this.value = value;
				}
			}

			public ValueDataBool( bool value ) {
				this.value = value;
			}

			public override Value.AValueData Clone() {
				return new Value.ValueDataBool( value );
			}

			public override Type.TypeDef GetValueDataType() {
				return Type.TypeDef.TBOOL;
			}

			public override bool Equals(Value.AValueData other) {
				return other.GetValueDataType() == Type.TypeDef.TBOOL &&
				       value == ( (Value.ValueDataBool)other ).value;
			}

			public override bool FillXmlElement( XmlDocument xmlDoc, XmlElement xmlElement ) {
				xmlElement.AppendChild( xmlDoc.CreateTextNode( value ? "1" : "0" ) );
				return true;
			}

		}

		private class ValueDataFloat : Value.AValueData
		{
			private double value;

			public double Value {
				get {
					return value;
				}
				set {
					this.value = value;
				}
			}

			public ValueDataFloat( double value ) {
				this.value = value;
			}

			public override Value.AValueData Clone() {
				return new Value.ValueDataFloat( value );
			}

			public override Type.TypeDef GetValueDataType() {
				return Type.TypeDef.TFLOAT;
			}

			public override bool Equals(Value.AValueData other) {
				return other.GetValueDataType() == Type.TypeDef.TFLOAT &&
				       value == ( (Value.ValueDataFloat)other ).value;
			}

			public override bool FillXmlElement( XmlDocument xmlDoc, XmlElement xmlElement ) {
				xmlElement.AppendChild( xmlDoc.CreateTextNode( value.ToString( System.Globalization.CultureInfo.InvariantCulture ) ) );
				return true;
			}

		}

		private class ValueDataStruct : Value.AValueData
		{
			private Map<String, Value> value;

			public Map<String, Value> Value {
				get {
					return value;
				}
				set {
					this.value = value;
				}
			}

			public ValueDataStruct( Map<String, Value> value ) {
				this.value = value;
			}

			/// <summary>
			/// The copy comes from Map.Clone; Assign and the copy constructor reach this path.
			/// </summary>
			public override Value.AValueData Clone() {
				return new Value.ValueDataStruct( (Map<String, Value>)value.Clone() );
			}

			public override Type.TypeDef GetValueDataType() {
				return Type.TypeDef.TSTRUCT;
			}

			/// <summary>
			/// Order does not matter: counts must match, and every key of this must be found in
			/// other with an equal value. With unique keys, {a:1,b:2} equals {b:2,a:1}, while {a:1}
			/// fails against {a:1,b:2} at the count check.
			/// </summary>
			public override bool Equals(Value.AValueData other) {
				if ( other.GetValueDataType() != Type.TypeDef.TSTRUCT ) {
					return false;
				}

				Value.ValueDataStruct v = (Value.ValueDataStruct)other;
				if ( value.Count != v.value.Count ) {
					return false;
				}

				foreach ( KeyValuePair<String, Value> kv in value ) {
					Value b;
					if ( !v.value.TryGetValue( kv.Key, out b ) || !b.Equals( kv.Value ) ) {
						return false;
					}
				}

				return true;
			}

			/// <summary>
			/// Writes one member element per entry, named by the key and holding the entry's value
			/// element. On a null nested element it returns false; members already appended stay on
			/// xmlElement, which CreateXmlElement then drops by returning null.
			/// </summary>
			public override bool FillXmlElement( XmlDocument xmlDoc, XmlElement xmlElement ) {
				foreach ( KeyValuePair<String, Value> pv in value ) {
					XmlElement memberElement = xmlDoc.CreateElement( XmlProtocolDefs.
					                                                 LCNRPC_XMLPROTOCOL_STRUCTMEMBER );
					memberElement.SetAttribute( XmlProtocolDefs.LCNRPC_XMLPROTOCOL_STRUCTMEMBER_NAMEATTR,
					                            pv.Key );

					XmlElement valueElement = pv.Value.CreateXmlElement( xmlDoc );
					if ( valueElement == null ) {
						return false;
					}

					memberElement.AppendChild( valueElement );

					xmlElement.AppendChild( memberElement );
				}

				return true;
			}

		}

		private class ValueDataArray : Value.AValueData
		{
			private Vector<Value> value;

			public Vector<Value> Value {
				get {
					return value;
				}
				set {
					this.value = value;
				}
			}

			public ValueDataArray( Vector<Value> value ) {
				this.value = value;
			}

			public override Value.AValueData Clone() {
				return new Value.ValueDataArray( (Vector<Value>)value.Clone() );
			}

			public override Type.TypeDef GetValueDataType() {
				return Type.TypeDef.TARRAY;
			}

			public override bool Equals(Value.AValueData other) {
				if ( other.GetValueDataType() != Type.TypeDef.TARRAY ) {
					return false;
				}

				Value.ValueDataArray v = (Value.ValueDataArray)other;
				if ( value.Count != v.value.Count ) {
					return false;
				}

				// Both lists have the same count, so the second enumerator always advances in
				// lockstep with the first. Items are compared by content.
				List<Value>.Enumerator e = value.GetEnumerator();
				List<Value>.Enumerator f = v.value.GetEnumerator();

				while ( e.MoveNext() ) {
					f.MoveNext();
					if ( !e.Current.Equals( f.Current ) ) {
						return false;
					}
				}

				return true;
			}

			/// <summary>
			/// Items go out as direct child value elements in list order, which the TARRAY case of
			/// LoadFromXmlElement reads back in the same order.
			/// </summary>
			public override bool FillXmlElement( XmlDocument xmlDoc, XmlElement xmlElement ) {
				foreach ( Value item in value ) {
					XmlElement valueElement = item.CreateXmlElement( xmlDoc );
					if ( valueElement == null ) {
						return false;
					}

					xmlElement.AppendChild( valueElement );
				}

				return true;
			}

		}

		private class ValueDataBytes : Value.AValueData
		{
			private byte[] value;

			public byte[] Value {
				get {
					return value;
				}
				set {
					this.value = value;
				}
			}

			public ValueDataBytes( byte[] value ) {
				this.value = value;
			}

			/// <summary>
			/// Array.Clone copies the bytes, so later writes to one buffer do not show in the
			/// other.
			/// </summary>
			public override Value.AValueData Clone() {
				return new Value.ValueDataBytes( (byte[])value.Clone() );
			}

			public override Type.TypeDef GetValueDataType() {
				return Type.TypeDef.TBYTES;
			}

			/// <summary>
			/// Length first, then byte by byte; an empty array equals only another empty array.
			/// </summary>
			public override bool Equals(Value.AValueData other) {
				if ( other.GetValueDataType() != Type.TypeDef.TBYTES ) {
					return false;
				}

				Value.ValueDataBytes v = (Value.ValueDataBytes)other;
				if ( value.Length != v.value.Length ) {
					return false;
				}

				for ( int i = 0; i < value.Length; i++ ) {
					if ( value[i] != v.value[i] ) {
						return false;
					}
				}

				return true;
			}

			public override bool FillXmlElement( XmlDocument xmlDoc, XmlElement xmlElement ) {
				xmlElement.AppendChild( xmlDoc.CreateTextNode( Convert.ToBase64String( value ) ) );
				return true;
			}

		}

		private class ValueDataDateTime : Value.AValueData
		{
			private DateTime value;

			/// <summary>
			/// D2 pads to at least two digits: 7 becomes 07, while 12 and a four-digit year pass
			/// through unchanged.
			/// </summary>
			private static string padded( int num ) {
				return num.ToString( "D2" );
			}

			/// <summary>
			/// FillXmlElement reaches this through the one-argument XmlDateTimeToString with both
			/// flags set, so the written form always has dashes and colons.
			/// </summary>
			private static string XmlDateToString( DateTime dateTime, bool add_dash ) {
				string s = padded( dateTime.Year );
				if ( add_dash ) {
					s += "-";
				}
				s += padded( dateTime.Month ); 
				if ( add_dash ) {
					s += "-";
				}
				s += padded( dateTime.Day );
				return s;
			}

			private static string XmlDateToString( DateTime dateTime ) {
				return XmlDateToString( dateTime, true );
			}

			/// <summary>
			/// Appends T, then hour, minute and second, each two digits; hour 9, minute 5 and
			/// second 0 give T09:05:00. Milliseconds and DateTimeKind are not written.
			/// </summary>
			private static string XmlDateTimeToString( DateTime dateTime, bool add_dash, bool add_colon ) {
				string s = XmlDateToString( dateTime, add_dash );
				s += "T";
				s += padded( dateTime.Hour );
				if ( add_colon ) {
					s += ":";
				}
				s += padded( dateTime.Minute );
				if ( add_colon ) {
					s += ":";
				}
				s += padded( dateTime.Second );
				return s;
			}

			private static string XmlDateTimeToString( DateTime dateTime, bool add_dash ) {
				return XmlDateTimeToString( dateTime, add_dash, true );
			}

			private static string XmlDateTimeToString( DateTime dateTime ) {
				return XmlDateTimeToString( dateTime, true );
			}

			public DateTime Value {
				get {
					return value;
				}
				set {
					this.value = value;
				}
			}

			public ValueDataDateTime( DateTime value ) {
				this.value = value;
			}

			public override Value.AValueData Clone() {
				return new Value.ValueDataDateTime( value );
			}

			public override Type.TypeDef GetValueDataType() {
				return Type.TypeDef.TDATETIME;
			}

			/// <summary>
			/// Compares only year through second, the same fields the XML text carries, so values
			/// that differ only in milliseconds or Kind count as equal.
			/// </summary>
			public override bool Equals(Value.AValueData other) {
				if ( other.GetValueDataType() != Type.TypeDef.TDATETIME ) {
					return false;
				}

				Value.ValueDataDateTime v = (Value.ValueDataDateTime)other;

				return
					value.Year == v.value.Year &&
					value.Month == v.value.Month &&
					value.Day == v.value.Day &&
					value.Hour == v.value.Hour &&
					value.Minute == v.value.Minute &&
					value.Second == v.value.Second;
			}

			public override bool FillXmlElement( XmlDocument xmlDoc, XmlElement xmlElement ) {
				xmlElement.AppendChild( xmlDoc.CreateTextNode( XmlDateTimeToString( value ) ) );
				return true;
			}

		}
	}
}
