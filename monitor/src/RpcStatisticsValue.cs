/*
 * Plain holder for one statistics entry: name, type tag and the matching value field.
 */
namespace monitor
{
    public class RpcStatisticsValue
    {
        // Attributes
        public string name;
        public string type;
        public bool valueBool;
        public int valueInt;
        public double valueDouble;
        public string valueString;
    }
}
