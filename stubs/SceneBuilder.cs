// Engine stand-in: builds objects and fills their serialized fields as a Unity scene file would.
// No scene ships; the start names the components, and each [SerializeField] or public field that
// holds a component or a GameObject gets a child object of that name, or the one shared object of
// a type listed in shared. Lists get the number of entries that sizes gives for "Type.field".
// Set, Get and SetList reach the fields the start fills by hand.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class SceneBuilder
	{
		public readonly HashSet<Type> shared = new HashSet<Type>();
		public readonly Dictionary<string, int> sizes = new Dictionary<string, int>();
		private readonly Dictionary<Type, Component> made = new Dictionary<Type, Component>();

		public T Build<T>( string name, Transform parent = null ) where T : Component { return (T)Build( typeof( T ), name, parent ); }
		public Component Build( Type type, string name, Transform parent )
		{
			if( shared.Contains( type ) && made.TryGetValue( type, out var one ) ) return one;
			var go = new GameObject( name );
			go.transform.SetParentSilently( parent );
			var c = type == typeof( Transform ) ? go.transform : go.AddComponent( type );
			if( shared.Contains( type ) ) made[type] = c;
			Fill( c );
			return c;
		}

		// Fills the empty fields of c that a scene would have set.
		public void Fill( Component c )
		{
			for( var t = c.GetType(); t != null && t != typeof( MonoBehaviour ); t = t.BaseType )
				foreach( var f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					if( !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null ) continue;
					var v = f.GetValue( c );
					if( v is IList l && l.Count > 0 ) continue;
					if( v is Object o && o ) continue;
					var item = ItemType( f.FieldType );
					if( ( item ?? f.FieldType ).IsAssignableFrom( t ) ) continue; // a link to its own kind, not a child
					if( item == null ) { if( Makes( f.FieldType ) ) f.SetValue( c, Make( f.FieldType, f.Name, c.transform ) ); continue; }
					if( !Makes( item ) ) continue;
					sizes.TryGetValue( t.Name + "." + f.Name, out int n );
					var list = f.FieldType.IsArray ? (IList)Array.CreateInstance( item, n ) : (IList)Activator.CreateInstance( f.FieldType );
					for( int i = 0; i < n; i++ )
					{
						var e = Make( item, f.Name + i, c.transform );
						if( f.FieldType.IsArray ) list[i] = e; else list.Add( e );
					}
					f.SetValue( c, list );
				}
		}
		private static Type ItemType( Type t )
		{
			if( t.IsArray ) return t.GetElementType();
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof( List<> ) ? t.GetGenericArguments()[0] : null;
		}
		private static bool Makes( Type t ) { return t == typeof( GameObject ) || ( typeof( Component ).IsAssignableFrom( t ) && !t.IsAbstract ); }
		private object Make( Type t, string name, Transform parent )
		{
			if( t == typeof( GameObject ) ) { var g = new GameObject( name ); g.transform.SetParentSilently( parent ); return g; }
			return Build( t, name, parent );
		}

		// Sets or reads a field by name, as the Inspector would; it may be private or in a base class.
		public static void Set( object target, string field, object value ) { Field( target, field ).SetValue( target, value ); }
		public static object Get( object target, string field ) { return Field( target, field ).GetValue( target ); }
		private static FieldInfo Field( object target, string field )
		{
			for( var t = target.GetType(); t != null; t = t.BaseType )
			{
				var f = t.GetField( field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );
				if( f != null ) return f;
			}
			throw new MissingFieldException( target.GetType().Name, field );
		}
		// Fills a list field of a serialized data class (public or nested private): one new entry per
		// item, each with the given fields.
		public static void SetList( object target, string field, IEnumerable<(string field, object value)[]> items )
		{
			var f = Field( target, field );
			var list = (IList)Activator.CreateInstance( f.FieldType );
			foreach( var fields in items ) list.Add( New( f.FieldType.GetGenericArguments()[0], fields ) );
			f.SetValue( target, list );
		}
		private static object New( Type type, (string field, object value)[] fields )
		{
			var o = Activator.CreateInstance( type, true );
			foreach( var f in fields ) Set( o, f.field, f.value );
			return o;
		}
	}
}
