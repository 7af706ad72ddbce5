/*
 * Shared LitJson declarations: enums for token kinds, value kinds and writer context, delegate
 * signatures for custom import and export, the IJsonWrapper interface and PropertyMetadata.
 */
namespace LitJson
{
    /// <summary>
    /// Contexts the writer tests before it writes, such as whether it is inside an array or object
    /// or is expecting a property name.
    /// </summary>
    internal enum Condition
        {
    InArray,
    InObject,
    NotAProperty,
    Property,
    Value
    }

    /// <summary>
    /// The non-generic exporter takes object; the public generic form below takes a typed value and
    /// writes it to a JsonWriter.
    /// </summary>
    internal delegate void ExporterFunc(object obj,
    JsonWriter writer);

    public delegate void ExporterFunc<T>(T obj,
    JsonWriter writer);

    /// <summary>
    /// One object exposes both list and dictionary interfaces, so a JSON array or object value can
    /// be used through either. Each value kind has an Is* test and a Get/Set pair, and ToJson
    /// writes the value to a string or to a given writer.
    /// </summary>
    public interface IJsonWrapper : System.Collections.IList,
    System.Collections.ICollection,
    System.Collections.IDictionary,
    System.Collections.IEnumerable,
    System.Collections.Specialized.IOrderedDictionary
    {
        bool IsArray
        {
            get;
        }
        bool IsBoolean
        {
            get;
        }
        bool IsDouble
        {
            get;
        }
        bool IsFloat
        {
            get;
        }
        bool IsInt
        {
            get;
        }
        bool IsLong
        {
            get;
        }
        bool IsObject
        {
            get;
        }
        bool IsString
        {
            get;
        }

        bool GetBoolean();
        double GetDouble();
        double GetFloat();
        int GetInt();
        JsonType GetJsonType();
        long GetLong();
        string GetString();

        void SetBoolean(bool val);
        void SetDouble(double val);
        void SetFloat(float val);
        void SetInt(int val);
        void SetJsonType(JsonType type);
        void SetLong(long val);
        void SetString(string val);

        string ToJson();
        void ToJson(JsonWriter writer);
    }

    /// <summary>
    /// Importers turn an input value into a target value; the generic form fixes both types.
    /// </summary>
    internal delegate object ImporterFunc(object input);

    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

    // Main parser class

    internal enum ParserToken
    {
        // Used for member name processing
        None = System.Char.MaxValue + 1,

        // Used for the sax parser
        Number, True, False, Null,
        /// <summary>
        /// None sits at Char.MaxValue + 1 (65536), so these members take values from 65537 upward.
        /// No token value clashes with a char code, which lets single characters act as tokens
        /// themselves.
        /// </summary>
        CharSeq, Char,
        Text,

        // Block tokens
        Object, ObjectPrime, Pair, PairRest, Array, ArrayPrime,
        Value, ValueRest, String,

        // Single char tokens (plus the control chars)
        End,

        Epsilon
    }
    /// <summary>
    /// The kind of item a reader reports at each step. Numbers are split into Int, Long, Single and
    /// Double.
    /// </summary>
    public enum JsonToken
    {
        None,

        ObjectStart,
        PropertyName,
        ObjectEnd,

        ArrayStart,
        ArrayEnd,

        Int,
        Long,
        Single,
        Double,

        String,

        Boolean,
        Null
    }

    /// <summary>
    /// The kind of value a wrapper holds; None means no kind has been set.
    /// </summary>
    public enum JsonType
        {
    None,

    Object,
    Array,
    String,
    Int,
    Long,
    Float,
    Double,
    Boolean
}

 /// <summary>
 /// Cached member data for mapping: IsField tells which kind of member Info holds, and Type gives
 /// its value type.
 /// </summary>
 internal struct PropertyMetadata
        {
    public System.Reflection.MemberInfo Info;
    public bool IsField;
    public System.Type Type;
}
    public delegate IJsonWrapper WrapperFactory();
}
