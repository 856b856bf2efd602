/*
 * Shared file names and the page size used by the database layer.
 */
namespace LibPlantsCatalog.DatabaseLayer
{
	public class DatabaseConsts
	{
		public const string shrinked_database = "shrinked.pdb";
        public const string temporary_database = "tmp_database.pdb";
		public const int display_per_page = 5;
	}
}
