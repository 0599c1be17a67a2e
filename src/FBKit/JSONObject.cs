using System.Collections;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace FBKit {
    /// <summary>
    /// One JSON value. An object keeps its field names in keys and their values, in the same order, in
    /// list; an array keeps its items in list; a string, number or bool is in str, n or b. Text is read
    /// with System.Text.Json and print() writes the value back as JSON text.
    /// </summary>
    public class JSONObject {
        public enum Type { NULL = 0, STRING = 1, NUMBER = 2, OBJECT = 3, ARRAY = 4, BOOL = 5 }

        public Type type = Type.NULL;
        public ArrayList list = new ArrayList();
        ArrayList keys = new ArrayList();
        public string str;
        public double n;
        public bool b;

        public JSONObject() {}

        /// <summary>
        /// Reads JSON text. Text that is not JSON throws.
        /// </summary>
        public JSONObject( string str ) {
            using ( JsonDocument document = JsonDocument.Parse( str ) ) {
                Read( document.RootElement );
            }
        }

        // *Adding a field makes this an object.
        public void AddField( string name, string val ) {
            AddField( name, new JSONObject { type = Type.STRING, str = val } );
        }

        public void AddField( string name, bool val ) {
            AddField( name, new JSONObject { type = Type.BOOL, b = val } );
        }

        public void AddField( string name, int val ) {
            AddField( name, new JSONObject { type = Type.NUMBER, n = val } );
        }

        public void AddField( string name, JSONObject obj ) {
            type = Type.OBJECT;
            keys.Add( name );
            list.Add( obj );
        }

        // *Adding an item makes this an array.
        public void Add( JSONObject obj ) {
            type = Type.ARRAY;
            list.Add( obj );
        }

        /// <summary>
        /// The value of the named field, or null when there is no such field.
        /// </summary>
        public JSONObject GetField( string name ) {
            int index = keys.IndexOf( name );
            return index < 0 ? null : (JSONObject)list[index];
        }

        public bool HasField( string name ) {
            return keys.Contains( name );
        }

        public string print() {
            using ( MemoryStream stream = new MemoryStream() ) {
                using ( Utf8JsonWriter writer = new Utf8JsonWriter( stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping } ) ) {
                    Write( writer );
                }
                return Encoding.UTF8.GetString( stream.ToArray() );
            }
        }

        void Read( JsonElement element ) {
            switch ( element.ValueKind ) {
                case JsonValueKind.Object:
                    foreach ( JsonProperty property in element.EnumerateObject() ) {
                        JSONObject field = new JSONObject();
                        field.Read( property.Value );
                        AddField( property.Name, field );
                    }
                    type = Type.OBJECT;
                    break;
                case JsonValueKind.Array:
                    foreach ( JsonElement item in element.EnumerateArray() ) {
                        JSONObject value = new JSONObject();
                        value.Read( item );
                        Add( value );
                    }
                    type = Type.ARRAY;
                    break;
                case JsonValueKind.String:
                    type = Type.STRING;
                    str = element.GetString();
                    break;
                case JsonValueKind.Number:
                    type = Type.NUMBER;
                    n = element.GetDouble();
                    break;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    type = Type.BOOL;
                    b = element.GetBoolean();
                    break;
            }
        }

        void Write( Utf8JsonWriter writer ) {
            switch ( type ) {
                case Type.OBJECT:
                    writer.WriteStartObject();
                    for ( int i = 0; i < list.Count; i++ ) {
                        writer.WritePropertyName( (string)keys[i] );
                        ( (JSONObject)list[i] ).Write( writer );
                    }
                    writer.WriteEndObject();
                    break;
                case Type.ARRAY:
                    writer.WriteStartArray();
                    foreach ( JSONObject item in list ) {
                        item.Write( writer );
                    }
                    writer.WriteEndArray();
                    break;
                case Type.STRING:
                    writer.WriteStringValue( str );
                    break;
                case Type.NUMBER:
                    writer.WriteNumberValue( n );
                    break;
                case Type.BOOL:
                    writer.WriteBooleanValue( b );
                    break;
                default:
                    writer.WriteNullValue();
                    break;
            }
        }
    }
}
