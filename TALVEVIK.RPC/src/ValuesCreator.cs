/*
 * Builds an argument list of non-void Values by chaining AddValue or the | operator, e.g. new
 * ValuesCreator() | 1 | "x". Get returns the accumulated list itself.
 */
namespace TALVEVIK.RPC
{
	public class ValuesCreator
	{
		public Vector<Value> Get() {
			return values;
		}

		public ValuesCreator AddValue( Value value ) {
			if ( value.GetValueType() == Type.TypeDef.TVOID ) {
				throw new InvalidTypeException( Type.TypeDef.TVOID, "ValuesCreator::AddValue" );
			}

			values.Add( value );
			return this;
		}

		public static ValuesCreator operator |( ValuesCreator obj, Value value ) {
			return obj.AddValue( value );
		}

		private Vector<Value> values = new Vector<Value>();
	}
}
