/*
 * Keeps every edit on a working copy of the catalog file and writes it back only on Save. Load
 * copies the chosen file to the working copy, reads one page of plants plus all properties, and
 * builds the two factories from them. Each edit method opens the working copy, changes it and
 * closes it again. The delete methods also compact the file into a second file and swap it in. The
 * count of matching plants is stored by each Load and read back through GetItemsCount.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NDatabase2;
using NDatabase2.Odb;

namespace LibPlantsCatalog.DatabaseLayer
{
	public class DatabaseProcessor : IDatabaseProcessor
	{
		/// <summary>
		/// Total number of plants matching the last Load's filter before paging, not the size of
		/// the returned page.
		/// </summary>
		private int _itemscount;

		public DatabaseProcessor( string database_path, out IPlantsFactory pl_fact, out IPropertyFactory prop_fact )
		{
			Load( database_path, out pl_fact, out prop_fact );
		}


		/// <summary>
		/// Overwrites any earlier working copy, so edits not yet saved are lost.
		/// </summary>
		protected void prepare_temp_database( string db_name )
		{
			if ( File.Exists( DatabaseConsts.temporary_database ) )
				File.Delete( DatabaseConsts.temporary_database );

			File.Copy( db_name, DatabaseConsts.temporary_database );
		}

		/// <summary>
		/// With prepare_temporary false, an existing working copy is reused, which lets paging or
		/// filtering keep unsaved edits. pagenum is zero-based: pagenum 2 skips 10 plants and takes
		/// the next 5.
		/// </summary>
		public void Load( string db_path, out IPlantsFactory pl_fact, out IPropertyFactory prop_fact
			, bool prepare_temporary = true, int pagenum = 0, Func<PlantDynamic, bool> where = null )
		{
			if ( prepare_temporary )
				prepare_temp_database( db_path );

			IObjects<PropertyDynamic> props = null;
			IEnumerable<PlantDynamic> items = null;

			try
			{
				FileInfo info = new FileInfo( DatabaseConsts.temporary_database );

				// A zero-length copy is removed before opening, so the database is not opened over
				// an empty file.
				if ( info.Length is 0 )
					File.Delete( DatabaseConsts.temporary_database );

				using ( IOdb odb = OdbFactory.Open( DatabaseConsts.temporary_database ) )
				{
					props = odb.GetObjects<PropertyDynamic>();

					if ( where is null )
					{
						ItemsCount = odb.GetObjects<PlantDynamic>().Count();
						items = odb.GetObjects<PlantDynamic>().Skip( pagenum * DatabaseConsts.display_per_page ).Take( DatabaseConsts.display_per_page );
					}
					else
					{
						ItemsCount = odb.GetObjects<PlantDynamic>().Where( where ).Count();
						items = odb.GetObjects<PlantDynamic>().Where( where ).Skip( pagenum * DatabaseConsts.display_per_page ).Take( DatabaseConsts.display_per_page );
					}
				}
			}
			catch ( Exception )
			{ }

			// If either query did not complete, both results are replaced, so a failed load yields
			// an empty catalog rather than a partial one.
			if ( props is null || items is null )
			{
				props = new NDatabase2.Odb.Core.Query.List.Objects.InMemoryBTreeCollection<PropertyDynamic>();
				items = new NDatabase2.Odb.Core.Query.List.Objects.InMemoryBTreeCollection<PlantDynamic>();
			}

			pl_fact = new PlantsFactoty( items.Cast<IPlantDynamic>().ToList() );
			prop_fact = new PropertyFactory( pl_fact, props.Cast<IPropertyDynamic>().ToList() );
		}

		/// <summary>
		/// Replaces the target file with the working copy; nothing reaches db_path before this
		/// call.
		/// </summary>
		public void Save( string db_path )
		{
			if ( File.Exists( db_path ) )
				File.Delete( db_path );

			File.Copy( DatabaseConsts.temporary_database, db_path );
		}

		public void DeleteProperty( IPropertyDynamic prop )
		{
			using ( IOdb db = OdbFactory.Open( DatabaseConsts.temporary_database ) )
			{
				// The property is looked up by ID in the file, because the passed object is not
				// the instance the database stored.
				var property = db.GetObjects<PropertyDynamic>().FirstOrDefault( p => p.ID.Equals( prop.ID ));
				var p_list = db.GetObjects<PlantDynamic>();

				foreach ( var item in p_list )
				{
					item.DeleteValue( property );
					db.Store( item );
				}

				db.Delete( property );
				// Compacts into a separate file; the swap below runs only after the using block
				// has closed the database.
				db.DefragmentTo( DatabaseConsts.shrinked_database );
			}

			File.Delete( DatabaseConsts.temporary_database );
			File.Move( DatabaseConsts.shrinked_database, DatabaseConsts.temporary_database );
		}

		public void AddProperty( IPropertyDynamic prop )
		{
			PropertyDynamic defined = prop as PropertyDynamic;

			using ( IOdb db = OdbFactory.Open( DatabaseConsts.temporary_database ) )
			{
				var p_list = db.GetObjects<PlantDynamic>();

				foreach ( var item in p_list )
				{
					// Every stored plant gets a value slot for the new property before the
					// property itself is stored.
					item.CreateValue( prop );
					db.Store( item );
				}

				db.Store( defined );

			}
		}

		public void EditItem( IPlantDynamic item )
		{
			PlantDynamic defined = item as PlantDynamic;

			using ( IOdb db = OdbFactory.Open( DatabaseConsts.temporary_database ) )
			{

				var it = db.GetObjects<PlantDynamic>().FirstOrDefault( p => p.ID.Equals( item.ID ) );

				// Only the Values are copied onto the stored instance; other fields of the passed
				// item are ignored.
				it.Values = defined.Values;

				db.Store( it );
			}
		}

		public void AddItem( IPlantDynamic item )
		{
			PlantDynamic defined = item as PlantDynamic;

			using ( IOdb db = OdbFactory.Open( DatabaseConsts.temporary_database ) )
			{

				db.Store( defined );
				// The only edit method that commits explicitly before closing.
				db.Commit();
			}
		}

		public void DeleteItem( IPlantDynamic item )
		{
			using ( IOdb db = OdbFactory.Open( DatabaseConsts.temporary_database ) )
			{
				var plant = db.GetObjects<PlantDynamic>().FirstOrDefault( p => p.ID.Equals( item.ID ) );

				db.Delete( plant );
				// Same compact-and-swap sequence as DeleteProperty.
				db.DefragmentTo( DatabaseConsts.shrinked_database );
			}

			File.Delete( DatabaseConsts.temporary_database );
			File.Move( DatabaseConsts.shrinked_database, DatabaseConsts.temporary_database );
		}

		private int ItemsCount { get => _itemscount; set => _itemscount = value; }

		public int GetItemsCount()
		{
			return ItemsCount;
		}
	}
}
