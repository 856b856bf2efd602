/*
 * Holds the database path remembered between runs and implements ISerializable by writing and
 * reading that path under the key database_path.
 */
using System;
using System.Runtime.Serialization;

namespace LibPlantsCatalog.StartupData
{
    /// <summary>
    /// Class containing serialized data
    /// </summary>
    [Serializable]
    public class StartupData : IStartupData, ISerializable
    {
        #region private_fields

        /// <summary>
        /// Database path
        /// </summary>
        private string _database_path;
        #endregion

        #region public_constructors

        /// <summary>
        /// Leaves the path null.
        /// </summary>
        public StartupData()
        {
        }

        public StartupData(string database_path)
        {
            _database_path = database_path;
        }
        #endregion

        #region serialize
        public StartupData(SerializationInfo info, StreamingContext ctxt)
        {
            // Reads the same key that GetObjectData writes; the two keys must stay identical or
            // deserialization of stored data fails.
            _database_path = (string)info.GetValue("database_path", typeof(string));
        }
        #endregion

        #region public_properties

        /// <summary>
        /// <see cref="IStartupData.Database_path"/>
        /// </summary>
        public string Database_path
        {
            get
            {
                return _database_path;
            }
        }
        #endregion

        #region serializable
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("database_path", _database_path);
        }
        #endregion
    }
}
