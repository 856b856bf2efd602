// Stand-in for the NDatabase object database (NuGet id NDatabase, namespace NDatabase2), which no registry
// here serves. It holds only the members the catalogue calls: while a database is open its objects live in
// memory, and the whole set is written to the file, every field of every object, with BinaryFormatter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using NDatabase2.Odb;
using NDatabase2.Odb.Core.Query.List.Objects;

namespace NDatabase2
{
	/// <summary>
	/// Opens database files.
	/// </summary>
	public static class OdbFactory
	{
		/// <summary>
		/// Opens the database file, or starts an empty database when the file is missing.
		/// </summary>
		public static IOdb Open( string fileName )
		{
			return new FileOdb( fileName );
		}
	}

	/// <summary>
	/// A database file read whole on open and written whole on Commit and Dispose.
	/// </summary>
	class FileOdb : IOdb
	{
		private readonly string _file_name;
		private readonly List<object> _objects = new List<object>();

		public FileOdb( string fileName )
		{
			_file_name = fileName;

			if ( File.Exists( fileName ) )
				using ( var stream = File.OpenRead( fileName ) )
					_objects = (List<object>)Formatter().Deserialize( stream );
		}

		private static BinaryFormatter Formatter()
		{
			return new BinaryFormatter { SurrogateSelector = new FieldSurrogate() };
		}

		/// <summary>
		/// The same instances for as long as this database is open, so a changed one can be stored again.
		/// </summary>
		public IObjects<T> GetObjects<T>()
		{
			var found = new InMemoryBTreeCollection<T>();
			found.AddRange( _objects.OfType<T>() );
			return found;
		}

		public void Store( object plainObject )
		{
			if ( !_objects.Any( o => ReferenceEquals( o, plainObject ) ) )
				_objects.Add( plainObject );
		}

		public void Delete( object plainObject )
		{
			_objects.RemoveAll( o => ReferenceEquals( o, plainObject ) );
		}

		public void Commit()
		{
			DefragmentTo( _file_name );
		}

		public void DefragmentTo( string newFileName )
		{
			using ( var stream = File.Create( newFileName ) )
				Formatter().Serialize( stream, _objects );
		}

		public void Dispose()
		{
			Commit();
		}
	}

	/// <summary>
	/// Writes and reads every field of classes that are not marked [Serializable], so stored classes need no
	/// attributes.
	/// </summary>
	class FieldSurrogate : SurrogateSelector, ISerializationSurrogate
	{
		public override ISerializationSurrogate GetSurrogate( Type type, StreamingContext context, out ISurrogateSelector selector )
		{
			selector = type.IsSerializable ? null : this;
			return type.IsSerializable ? null : this;
		}

		private static IEnumerable<FieldInfo> Fields( Type type )
		{
			for ( ; type != null; type = type.BaseType )
				foreach ( var field in type.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
					yield return field;
		}

		public void GetObjectData( object obj, SerializationInfo info, StreamingContext context )
		{
			foreach ( var field in Fields( obj.GetType() ) )
				info.AddValue( field.DeclaringType.Name + "." + field.Name, field.GetValue( obj ), field.FieldType );
		}

		public object SetObjectData( object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector )
		{
			foreach ( var field in Fields( obj.GetType() ) )
				field.SetValue( obj, info.GetValue( field.DeclaringType.Name + "." + field.Name, field.FieldType ) );
			return obj;
		}
	}
}

namespace NDatabase2.Odb
{
	/// <summary>
	/// An open database; disposing it writes it back to its file.
	/// </summary>
	public interface IOdb : IDisposable
	{
		/// <summary>
		/// Every stored object of class T or of a class derived from it.
		/// </summary>
		IObjects<T> GetObjects<T>();

		/// <summary>
		/// Adds a new object; one taken from this database keeps its changes.
		/// </summary>
		void Store( object plainObject );

		void Delete( object plainObject );

		/// <summary>
		/// Writes the database to its file.
		/// </summary>
		void Commit();

		/// <summary>
		/// Writes the current content to another file.
		/// </summary>
		void DefragmentTo( string newFileName );
	}

	/// <summary>
	/// Objects found by a query.
	/// </summary>
	public interface IObjects<T> : IEnumerable<T>
	{
	}
}

namespace NDatabase2.Odb.Core.Query.List.Objects
{
	/// <summary>
	/// Objects held in memory.
	/// </summary>
	public class InMemoryBTreeCollection<T> : List<T>, IObjects<T>
	{
	}
}
