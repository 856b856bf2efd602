using LibPlantsCatalog.DatabaseLayer;
using LibPlantsCatalog.StartupData;
using System;
using System.Linq;

namespace LibPlantsCatalog
{
    /// <summary>
    /// Main class catalog of plants
    /// </summary>
    public class PlantsCatalog : IPlantsCatalog
    {
        /// <summary>
        /// Singleton!
        /// </summary>
        private static readonly PlantsCatalog _instance = new PlantsCatalog();

        /// <summary>
        /// Plants factory <see cref="IPlantsFactory"/>
        /// </summary>
        private IPlantsFactory _plants_fact;

        /// <summary>
        /// Properties factory <see cref="IPropertyFactory"/>
        /// </summary>
        private IPropertyFactory _prop_fact;

        /// <summary>
        /// Serializer processor <see cref="ISerializeProcessor"/>
        /// </summary>
        private ISerializeProcessor _serializeProcessor;

        /// <summary>
        /// Database processor <see cref="IDatabaseProcessor"/>
        /// </summary>
        private IDatabaseProcessor _database_processor;

        /// <summary>
        /// Private constructor
        /// </summary>
        private PlantsCatalog()
        {
            // Must run first, because the database path passed below comes from the startup data.
            _serializeProcessor = new SerializeProcessor();
            _database_processor = new DatabaseProcessor(_serializeProcessor.Data.Database_path, out _plants_fact,
                                                        out _prop_fact);
        }

        /// <summary>
        /// Destr on app closing saving settings
        /// </summary>
        ~PlantsCatalog()
        {
            // The finalizer runs on the GC thread at an unspecified time, and may not run at all.
            _serializeProcessor.Serialize();
        }

        /// <summary>
        /// Open database
        /// </summary>
        /// <param name="db_name"></param>
        public void Open(string db_name)
        {
            // After loading, the remembered startup path is switched to the opened file and written.
            _database_processor.Load(db_name, out _plants_fact, out _prop_fact, true, 0, null);
            _serializeProcessor.Data = new StartupData.StartupData(db_name);
            _serializeProcessor.Serialize();
        }

        /// <summary>
        /// Save current database
        /// </summary>
        public void Save()
        {
            _database_processor.Save(_serializeProcessor.Data.Database_path);
        }

        /// <summary>
        /// Save as
        /// </summary>
        /// <param name="db_name"></param>
        public void Save_as(string db_name)
        {
            // Save-as also makes the new file the current database for later Save and ConfirmSave,
            // and the remembered startup path.
            _database_processor.Save(db_name);
            _serializeProcessor.Data = new StartupData.StartupData(db_name);
            _serializeProcessor.Serialize();
        }

        #region singleton_instance
        /// <summary>
        /// Get class instance
        /// </summary>
        public static PlantsCatalog Instance
        {
            get
            {
                return _instance;
            }
        }
        #endregion

        #region public_properties
        /// <summary>
        /// <see cref="IPlantsCatalog.PlantsFactory"/>
        /// </summary>
        public IPlantsFactory PlantsFactory
        {
            get
            {
                return _plants_fact;
            }
        }

        /// <summary>
        /// <see cref="IPlantsCatalog.ProperyFactory"/>
        /// </summary>
        public IPropertyFactory ProperyFactory
        {
            get
            {
                return _prop_fact;
            }
        }

        /// <summary>
        /// Compares the bytes of the catalogue with tmp_database.pdb. Without a working copy there is
        /// nothing unsaved; without the catalogue file the working copy is unsaved.
        /// </summary>
        public bool ConfirmSave
        {
            get
            {
                System.IO.FileInfo file1 = new System.IO.FileInfo(_serializeProcessor.Data.Database_path);
                System.IO.FileInfo file2 = new System.IO.FileInfo(DatabaseConsts.temporary_database);
                if (!file2.Exists) { return false; }
                return !file1.Exists || !System.IO.File.ReadAllBytes(file1.FullName).SequenceEqual(System.IO.File.ReadAllBytes(file2.FullName));
            }
        }

        public IDatabaseProcessor DatabaseProcessor
        {
            get
            {
                return _database_processor;
            }
        }

        /// <summary>
        /// Reloads the current database with the given filter and PageIndex; a null filter is
        /// passed through as is.
        /// </summary>
        public void DataReload(Func<PlantDynamic,bool> where)
        {
            _database_processor.Load(_serializeProcessor.Data.Database_path, out _plants_fact, out _prop_fact, false, PageIndex, where);
        }

        public string DatabasePath
        {
            get
            {
                return _serializeProcessor.Data.Database_path;
            }
        }
        #endregion

        public int PageIndex { get; set; } = 0;

        public int ItemsCount { get; set; } 
    }
}
