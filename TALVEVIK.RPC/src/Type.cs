/*
 * Lists the value types the protocol knows and maps each one to a display name for messages and to
 * the short tag used in XML. TypeToXmlType and XmlTypeToType are inverses for every member. An
 * unknown tag maps to (TypeDef)-1, which is not a member, so TypeToString and TypeToXmlType throw
 * AssertionFailedException when given it.
 */
namespace TALVEVIK.RPC
{
    public class Type
    {
        /// <summary>
        /// The declaration order sets the numeric values that MethodSig.CompareTo sorts parameters
        /// by, from TVOID lowest to TDATETIME highest. A new member needs a case in all three
        /// mappings.
        /// </summary>
        public enum TypeDef
        {
            TVOID,
            TSTRING,
            TINT,
            TBOOL,
            TFLOAT,
            TSTRUCT,
            TARRAY,
            TBYTES,
            TDATETIME,
        }

        /// <summary>
        /// Gives the readable names used by MethodSig.ToString and the return-type error text.
        /// </summary>
        public static string TypeToString(TypeDef typeDef)
        {
            switch (typeDef)
            {
                case TypeDef.TVOID:
                    return "void";

                case TypeDef.TSTRING:
                    return "string";

                case TypeDef.TINT:
                    return "int";

                case TypeDef.TBOOL:
                    return "bool";

                case TypeDef.TFLOAT:
                    return "float";

                case TypeDef.TSTRUCT:
                    return "struct";

                case TypeDef.TARRAY:
                    return "array";

                case TypeDef.TBYTES:
                    return "bytes";

                case TypeDef.TDATETIME:
                    return "dateTime";

                default:
                    throw new AssertionFailedException();
            }
        }

        /// <summary>
        /// Example: TFLOAT is written as fl and TSTRUCT as stct, while TINT keeps the same text in
        /// both mappings.
        /// </summary>
        public static string TypeToXmlType(TypeDef typeDef)
        {
            switch (typeDef)
            {
                case TypeDef.TVOID:
                    return "void";

                case TypeDef.TSTRING:
                    return "str";

                case TypeDef.TINT:
                    return "int";

                case TypeDef.TBOOL:
                    return "bool";

                case TypeDef.TFLOAT:
                    return "fl";

                case TypeDef.TSTRUCT:
                    return "stct";

                case TypeDef.TARRAY:
                    return "array";

                case TypeDef.TBYTES:
                    return "bytes";

                case TypeDef.TDATETIME:
                    return "dt";

                default:
                    throw new AssertionFailedException();
            }
        }
        public static TypeDef XmlTypeToType(string xml)
        {
            if (xml == "void")
                return TypeDef.TVOID;
            if (xml == "str")
                return TypeDef.TSTRING;
            if (xml == "int")
                return TypeDef.TINT;
            if (xml == "bool")
                return TypeDef.TBOOL;
            if (xml == "fl")
                return TypeDef.TFLOAT;
            if (xml == "stct")
                return TypeDef.TSTRUCT;
            if (xml == "array")
                return TypeDef.TARRAY;
            if (xml == "bytes")
                return TypeDef.TBYTES;
            if (xml == "dt")
                return TypeDef.TDATETIME;
            // Unknown tags, including null, fall through to this value rather than throwing.
            return (TypeDef)(-1);
        }
    }
}
