using System;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// A utility class for basic JSON encoding and decoding.
/// </summary>
namespace FBKit {
    /// <summary>
    /// Static helpers that convert plain .NET values and collections to JSONObject and back. The
    /// constructor holds no state.
    /// </summary>
    public class JSONObjectExt {
        // *Public facing functions
        public JSONObjectExt() {}

        /// <summary>
        /// Encode an object using JSONObject's auto-detection feature.
        /// </summary>
        /// <param name="o">Your object (can be a generic type) to encode.</param>
        /// <returns>The encoded object into a JSON string.</returns>
        public static string encode( object o ) {
            // Encode the object using the auto-detection method.  Return the
            // printed version of the json.
            return jsonObjectify( o ).print();
        }


        /// <summary>
        /// Decode a JSON string by using the JSONObject class
        /// </summary>
        /// <returns>The JSONObject that holds all the JSON data.</returns>
        /// <param name="encodedStr"> The JSON string to be decoded</param>
        public static JSONObject decode( string encodedStr ) {
            return new JSONObject( encodedStr ); 
        }


        // *Helper functions
        /// <summary>
        /// Converts an object into a JSONObject using auto-detection.
        /// Unsupported types give null.
        /// </summary>
        /// <param name="o">The object to be converted</param>
        /// <returns>The converted JSONObject</returns>
        public static JSONObject jsonObjectify( object o ) {
            JSONObject newObj = null;
            // A null value becomes a JSON null.
            if ( o == null ) {
                return new JSONObject { type = JSONObject.Type.NULL };
            }
            Type t = o.GetType();

            // * If string, just pass the data in a JSONObject.STRING format
            if ( t == typeof( string ) ) {
                newObj = new JSONObject { type = JSONObject.Type.STRING };
                newObj.str = (string)o;
            }


            // *If a list (ArrayList, generic list or array), run through the items and encode
            // them, adding the json encoding for each one as they were of JSON.ARRAY type
            else if ( o is IList ) {
                newObj = new JSONObject { type = JSONObject.Type.ARRAY };
                foreach( object obj in ( (IList)o ) ) {
                    newObj.Add( jsonObjectify( obj ) );
                }
            }

            // *If Generic.Dictionary, run through the items and encode them,
            // adding the json encoding to it in JSON.OBJECT format.
            else if ( t == typeof( Dictionary<string, object> ) ) {
                newObj = new JSONObject { type = JSONObject.Type.OBJECT };
                foreach( KeyValuePair<string, object> entry in ( (Dictionary<string, object>)o ) ) {
                    newObj.AddField( entry.Key, jsonObjectify( entry.Value ) );
                }
            }

            else if ( t.IsPrimitive || t == typeof( decimal ) ) {
                // *If primitive bool, just pass the bool straight into the JSONObject.BOOL
                // json data type.
                if ( t == typeof(bool) ) {
                    newObj = new JSONObject { type = JSONObject.Type.BOOL };
                    newObj.b = (bool)o;
                }

                // else it is a number... so we convert it into a double, then
                // pass it in as a double in the JSONObject.NUMBER json
                // data type.
                else {
                    // Every numeric primitive becomes a double, so large longs lose precision. For
                    // example, 9007199254740993 is stored as 9007199254740992.
                    newObj = new JSONObject { type = JSONObject.Type.NUMBER };
                    newObj.n = Convert.ToDouble( o );
                }
            }

            // Other non-primitive structs, enums included, reach here unmatched and return null.
            return newObj;
        }
    }
}
