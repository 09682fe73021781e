/*
 * Carries a handler reply, an error string plus named parameters, in a form XmlSerializer can
 * write and read. The dictionary is exposed to code through Params and to the serializer through
 * ParamItems, which copies it to and from an array of entries. FileUpload reads every reply with
 * ReadFromStream.
 */
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections;

namespace TestSL3
{
    public class ResponseMessage
    {
        #region private members
        private string _error;

        private Dictionary<string, object> _params;
        #endregion private members

        #region public props

        [XmlElement]
        public string Error
        {
            get { return _error; }
            set { _error = value; }
        }

        /// <summary>
        /// XmlSerializer cannot serialize a Dictionary, so this is skipped and carried through
        /// ParamItems instead.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, object> Params
        {
            get { return _params; }
            set
            {
                _params = value;
            }
        }


        [XmlArray("Params")]
        [XmlArrayItem("ParamItem", typeof(DictionaryEntry))]
        public DictionaryEntry[] ParamItems
        {
            get
            {
                
                // Entries come out in the dictionary's enumeration order; e.g. {mode: "upload",
                // work2: 0.0} yields a two-element array.
                DictionaryEntry[] de = new DictionaryEntry[Params.Count];
                int i = 0;
                foreach (KeyValuePair<string, object> kvp in Params)
                {
                    DictionaryEntry d = new DictionaryEntry();
                    d.Key = kvp.Key;
                    d.Value = kvp.Value;
                    de[i++] = d;
                }
                return de;
            }
            set
            {
                // The existing dictionary is emptied and refilled; keys must be strings, and a
                // duplicate key makes Dictionary.Add throw.
                Params.Clear();

                for (int i = 0; i < value.Length; i++)
                {
                    Params.Add((string)value[i].Key, value[i].Value);
                }
            }
        }
        #endregion public prop

        #region public methods
        /// <summary>
        /// Params is created here so ParamItems never sees a null dictionary.
        /// </summary>
        public ResponseMessage()
        {
            Error = string.Empty;
            Params = new Dictionary<string, object>();
        }
        public void WriteToStream(Stream stream)
        {
            var serializer = new XmlSerializer(typeof(ResponseMessage));
            serializer.Serialize(stream, this);
        }

        public static ResponseMessage ReadFromStream(Stream stream)
        {
            var serializer = new XmlSerializer(typeof(ResponseMessage));
            // A parameterless constructor runs first, so Params exists before any ParamItems are
            // applied.
            return (ResponseMessage)serializer.Deserialize(stream);
        }
        #endregion public methods
    }
}
