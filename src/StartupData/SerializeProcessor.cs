using System;
using System.IO;
using System.Linq;

namespace LibPlantsCatalog.StartupData
{
    /// <summary>
    /// Serialize data processor <see cref="ISerializeProcessor"/>
    /// </summary>
    public class SerializeProcessor : ISerializeProcessor
    {
        /// <summary>
        /// Serialized data aka load data from serialized file
        /// </summary>
        private IStartupData _data;

        /// <summary>
        /// File name of serialized data
        /// </summary>
        private string _filename = "options.ser";

        /// <summary>
        /// Database file name
        /// </summary>
        private string _filename_db = "database_catalog.pdb";

        /// <summary>
        /// Constructor. First of all create data deserializer
        /// </summary>
        public SerializeProcessor()
        {
            // Falls back to the default database when options.ser is missing or points to a file
            // that no longer exists.
            _data=Deserialize();
            if (!File.Exists(_data.Database_path))
            {
                _data = new StartupData(_filename_db);
            }
            // Makes sure the default database file exists, even when a different stored path is in
            // use.
            if (!File.Exists(_filename_db))
                File.Create(_filename_db).Close();
        }

        /// <summary>
        /// <see cref="ISerializeProcessor.Serialize"/>
        /// </summary>
        public void Serialize()
        {
            // Stored as plain text, so it does not use StartupData's ISerializable format.
            File.WriteAllText(_filename, _data.Database_path ?? string.Empty);
        }
        
        /// <summary>
        /// Method deserializes data
        /// </summary>
        /// <returns></returns>
        private IStartupData Deserialize()
        {
            IStartupData data = null;
            try
            {
                // The whole file content is used as the path, including any trailing whitespace or
                // newline.
                data = new StartupData(File.ReadAllText(_filename));
            }
            //if there is no such file - use the default database!
            catch(Exception)
            {
                data = new StartupData(_filename_db);
            }
            return data;
        }

        /// <summary>
        /// <see cref="ISerializeProcessor.Data"/>
        /// </summary>
        public IStartupData Data
        {
            get
            {
                return _data;
            }

            set
            {
                _data = value;
            }
        }
    }
}
