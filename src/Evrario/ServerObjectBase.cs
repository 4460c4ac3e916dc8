/*
 * Converts between typed fields and decoded JSON values through a per-instance list of mappings,
 * each pairing a server key with a field and the object holding it. The base constructor calls
 * AddMappings, so every instance builds its list as it is created. FromHashtable then writes the
 * fields through FromJson, and GenerateHashTable reads them through ToJson. Both conversions
 * recurse into arrays, lists, dictionaries and nested documents, so a whole tree of documents is
 * filled or written in one call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;

namespace Evrario
{
    /// <summary>
    /// Base of every object that travels to and from the server. Subclasses register their fields
    /// in AddMappings with AddMapping(key, () => field); the same list fills the fields from a
    /// response (FromHashtable) and writes them back (GenerateHashTable).
    /// </summary>
    [Serializable]
    public abstract class ServerObjectBase
    {
        #region Mapping

        private class Mapping
        {
            public string key;
            public FieldInfo field;
            public object owner;
        }

        [NonSerialized] private List<Mapping> m_mappings = new List<Mapping>();

        /// <summary>
        /// This runs before any subclass constructor body but after subclass field initializers, so
        /// AddMapping sees initialized field values. A value assigned in a subclass constructor
        /// replaces any default set here.
        /// </summary>
        protected ServerObjectBase()
        {
            AddMappings();
        }

        protected virtual void AddMappings()
        {
        }

        /// <summary>
        /// Registers the field that the lambda names under the server key. With init, a null
        /// field of a document, array, dictionary or Hashtable type starts as an empty instance,
        /// so readers need no null check before the first response.
        /// </summary>
        protected void AddMapping<T>(string key, Expression<Func<T>> field, bool init = true)
        {
            // The lambda must name a field; a property makes the cast to FieldInfo throw.
            MemberExpression member = (MemberExpression)field.Body;
            ConstantExpression target = member.Expression as ConstantExpression;
            Mapping mapping = new Mapping();
            mapping.key = key;
            mapping.field = (FieldInfo)member.Member;
            // For an instance field read from this, the tree holds this as a constant. With no
            // constant target, the mapping falls back to this.
            mapping.owner = target != null ? target.Value : this;
            m_mappings.Add(mapping);

            // Fields that already hold a value, including every value-type field, are left
            // untouched.
            if (init && mapping.field.GetValue(mapping.owner) == null)
            {
                mapping.field.SetValue(mapping.owner, CreateDefault(mapping.field.FieldType));
            }
        }

        #endregion

        #region Hashtable

        /// <summary>
        /// Fills every mapped field whose key the table holds; fields without a key keep their
        /// value.
        /// </summary>
        public void FromHashtable(Hashtable table)
        {
            if (table == null)
            {
                return;
            }

            foreach (Mapping mapping in m_mappings)
            {
                if (table.ContainsKey(mapping.key))
                {
                    mapping.field.SetValue(mapping.owner, FromJson(table[mapping.key], mapping.field.FieldType));
                }
            }
        }

        public Hashtable GenerateHashTable()
        {
            Hashtable table = new Hashtable();
            foreach (Mapping mapping in m_mappings)
            {
                table[mapping.key] = ToJson(mapping.field.GetValue(mapping.owner));
            }
            return table;
        }

        #endregion

        #region Conversion

        private static object CreateDefault(Type type)
        {
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            // These types get no instance and stay null: strings, value types, abstract types
            // including interfaces, and types without a public parameterless constructor. For
            // example, List<int> becomes a new empty list, and int[] becomes a zero-length array.
            if (type == typeof(string) || type.IsValueType || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
            {
                return null;
            }
            return Activator.CreateInstance(type);
        }

        /// <summary>
        /// Converts a decoded JSON value (string, number, bool, ArrayList, Hashtable) to the field
        /// type.
        /// </summary>
        public static object FromJson(object value, Type type)
        {
            if (value == null)
            {
                // A JSON null becomes the type's default, such as 0 or false, or null for a
                // reference type.
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            // A value already of the field type, such as a string or a Hashtable for a Hashtable
            // field, is returned as it is.
            if (type.IsInstanceOfType(value) && !(value is ServerObjectBase))
            {
                return value;
            }
            if (type == typeof(string))
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            if (type.IsEnum)
            {
                // Parsing ignores case, so "red" and "Red" both match the member Red.
                return Enum.Parse(type, value.ToString(), true);
            }
            if (type.IsArray && value is IList)
            {
                IList list = (IList)value;
                Array array = Array.CreateInstance(type.GetElementType(), list.Count);
                for (int i = 0; i < list.Count; i++)
                {
                    array.SetValue(FromJson(list[i], type.GetElementType()), i);
                }
                return array;
            }
            if (typeof(ServerObjectBase).IsAssignableFrom(type) && value is Hashtable)
            {
                // The non-public flag lets protected constructors be used. The new object's
                // constructor registers its mappings before the table fills them.
                ServerObjectBase obj = (ServerObjectBase)Activator.CreateInstance(type, true);
                obj.FromHashtable((Hashtable)value);
                return obj;
            }
            if (typeof(IDictionary).IsAssignableFrom(type) && value is IDictionary)
            {
                IDictionary dictionary = (IDictionary)Activator.CreateInstance(type);
                // A non-generic dictionary keeps keys and values as object. For Dictionary<int,
                // string>, the JSON key "5" goes through FromJson to become 5.
                Type[] types = type.IsGenericType ? type.GetGenericArguments() : new Type[] { typeof(object), typeof(object) };
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    dictionary[FromJson(entry.Key, types[0])] = FromJson(entry.Value, types[1]);
                }
                return dictionary;
            }
            if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType && value is IList)
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    list.Add(FromJson(item, type.GetGenericArguments()[0]));
                }
                return list;
            }
            // This handles JSON numbers in other numeric types; for example, a decoded 3.0 for an
            // int field becomes 3.
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The reverse of FromJson: documents become Hashtables, arrays ArrayLists.
        /// </summary>
        public static object ToJson(object value)
        {
            if (value is ServerObjectBase)
            {
                return ((ServerObjectBase)value).GenerateHashTable();
            }
            if (value is IDictionary)
            {
                Hashtable table = new Hashtable();
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    // Keys become strings, as JSON object keys must be.
                    table[entry.Key.ToString()] = ToJson(entry.Value);
                }
                return table;
            }
            if (value is IList)
            {
                ArrayList list = new ArrayList();
                foreach (object item in (IList)value)
                {
                    list.Add(ToJson(item));
                }
                return list;
            }
            if (value is Enum)
            {
                // Enums are written by name, which FromJson parses back through Enum.Parse.
                return value.ToString();
            }
            return value;
        }

        #endregion
    }
}
