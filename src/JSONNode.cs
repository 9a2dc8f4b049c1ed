/*
 * Holds a JSON tree in nodes that each keep one kind of value, with SetType resetting every slot
 * whenever the kind changes. CreateFromString copies a parsed JsonDocument into nodes recursively,
 * and ToString writes the tree back out through a Utf8JsonWriter. A missing child comes back
 * detached but remembers its parent and its key or index. The first write into it calls Attach,
 * which inserts it through the parent's indexer, and that write attaches the parent in turn.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace JohJSON
{
	/// <summary>
	/// Mutable JSON tree. Reading a missing child gives a Null node that joins its parent once a value is written into it.
	/// </summary>
	public class JSONNode
	{
		/// <summary>
		/// _type decides which slot is in use: _text for strings and numbers, _bool for bools,
		/// _members for objects and _items for arrays.
		/// </summary>
		JSONNodeType _type = JSONNodeType.Null;
		string _text;
		bool _bool;
		List<KeyValuePair<string, JSONNode>> _members;
		List<JSONNode> _items;

		/// <summary>
		/// Set only on a detached missing child; _key names an object member, or is null when
		/// _index names an array slot.
		/// </summary>
		JSONNode _parent;
		string _key;
		int _index;

		#region Construction

		/// <summary>
		/// Creates an empty (Null) node; it becomes an object or array when children are written into it.
		/// </summary>
		public JSONNode() {}

		JSONNode( JSONNode pParent, string pKey, int pIndex )
		{
			_parent = pParent;
			_key = pKey;
			_index = pIndex;
		}

		/// <summary>
		/// Parses JSON text into a tree.
		/// </summary>
		public static JSONNode CreateFromString( string pJson )
		{
			// The document is disposed when this block ends, so FromElement copies every value out
			// into nodes first.
			using( JsonDocument document = JsonDocument.Parse( pJson ) )
			{
				return FromElement( document.RootElement );
			}
		}

		static JSONNode FromElement( JsonElement pElement )
		{
			var node = new JSONNode();

			switch( pElement.ValueKind )
			{
				case JsonValueKind.Object:
					node.SetType( JSONNodeType.Object );
					foreach( JsonProperty property in pElement.EnumerateObject() )
					{
						// Goes through the setter, so a repeated property name replaces the
						// earlier value in its first position.
						node[property.Name] = FromElement( property.Value );
					}
					break;
				case JsonValueKind.Array:
					node.SetType( JSONNodeType.Array );
					foreach( JsonElement item in pElement.EnumerateArray() )
					{
						node._items.Add( FromElement( item ) );
					}
					break;
				case JsonValueKind.String:
					node.SetType( JSONNodeType.String );
					node._text = pElement.GetString();
					break;
				case JsonValueKind.Number:
					node.SetType( JSONNodeType.Number );
					// Numbers keep their raw text, so 1.50 is written back as 1.50.
					node._text = pElement.GetRawText();
					break;
				case JsonValueKind.True:
				case JsonValueKind.False:
					node.SetType( JSONNodeType.Bool );
					node._bool = pElement.GetBoolean();
					break;
			}

			// JSON null, and any kind not handled above, stays a Null node.
			return node;
		}

		#endregion

		#region Children

		public JSONNode this[string pKey]
		{
			get
			{
				if( _type == JSONNodeType.Object )
				{
					int i = FindMember( pKey );

					if( i >= 0 )
					{
						return _members[i].Value;
					}
				}

				// Not stored yet: two reads of the same missing key give two nodes, and whichever
				// is written last wins.
				return new JSONNode( this, pKey, -1 );
			}
			set
			{
				if( _type != JSONNodeType.Object )
				{
					// A node of another kind becomes an empty object first, dropping its old
					// value.
					SetType( JSONNodeType.Object );
				}

				// Attaching before adding makes chains join from the top down, e.g.
				// root["a"]["b"].asText = "x" gives {"a":{"b":"x"}}.
				Attach();

				int i = FindMember( pKey );
				var member = new KeyValuePair<string, JSONNode>( pKey, value );

				if( i >= 0 )
				{
					_members[i] = member;
				}
				else
				{
					_members.Add( member );
				}
			}
		}

		public JSONNode this[int pIndex]
		{
			get
			{
				if( _type == JSONNodeType.Array && pIndex < _items.Count )
				{
					return _items[pIndex];
				}

				return new JSONNode( this, null, pIndex );
			}
			set
			{
				if( _type != JSONNodeType.Array )
				{
					SetType( JSONNodeType.Array );
				}

				Attach();

				// Gaps are padded with Null nodes: setting [2] on an empty array gives
				// [null,null,value].
				while( _items.Count <= pIndex )
				{
					_items.Add( new JSONNode() );
				}

				_items[pIndex] = value;
			}
		}

		/// <summary>
		/// Array length or number of object members.
		/// </summary>
		public int length
		{
			get
			{
				if( _type == JSONNodeType.Array )
				{
					return _items.Count;
				}

				if( _type == JSONNodeType.Object )
				{
					return _members.Count;
				}

				return 0;
			}
		}

		public bool PropertyExists( string pKey )
		{
			return _type == JSONNodeType.Object && FindMember( pKey ) >= 0;
		}

		public IEnumerable<KeyValuePair<string, JSONNode>> dictionaryValues
		{
			// For objects this returns the member list itself, so later writes show through.
			get { return _type == JSONNodeType.Object ? _members : new List<KeyValuePair<string, JSONNode>>(); }
		}

		int FindMember( string pKey )
		{
			return _members.FindIndex( p => p.Key == pKey );
		}

		#endregion

		#region Values

		public JSONNodeType nodeType
		{
			get { return _type; }
		}

		/// <summary>
		/// Text of a string, number or bool; null for other nodes.
		/// </summary>
		public string textVal
		{
			get
			{
				if( _type == JSONNodeType.Bool )
				{
					return _bool ? "true" : "false";
				}

				return _text;
			}
		}

		public string asText
		{
			get { return textVal; }
			set
			{
				// SetType clears _text, so the value is stored after it.
				SetType( JSONNodeType.String );
				_text = value;
				Attach();
			}
		}

		public bool asBool
		{
			get { return _type == JSONNodeType.Bool && _bool; }
			set
			{
				SetType( JSONNodeType.Bool );
				_bool = value;
				Attach();
			}
		}

		void SetType( JSONNodeType pType )
		{
			_type = pType;
			_text = null;
			_members = pType == JSONNodeType.Object ? new List<KeyValuePair<string, JSONNode>>() : null;
			_items = pType == JSONNodeType.Array ? new List<JSONNode>() : null;
		}

		/// <summary>
		/// Puts a node read as a missing child into its parent.
		/// </summary>
		void Attach()
		{
			if( _parent == null )
			{
				return;
			}

			JSONNode parent = _parent;
			// Cleared before inserting, so later writes into this node return at once instead of
			// inserting it again.
			_parent = null;

			if( _key != null )
			{
				parent[_key] = this;
			}
			else
			{
				parent[_index] = this;
			}
		}

		#endregion

		#region Text

		/// <summary>
		/// JSON text of the tree.
		/// </summary>
		public override string ToString()
		{
			using( var stream = new MemoryStream() )
			{
				// Disposing the writer flushes it before the stream is read.
				using( var writer = new Utf8JsonWriter( stream ) )
				{
					Write( writer );
				}

				return Encoding.UTF8.GetString( stream.ToArray() );
			}
		}

		void Write( Utf8JsonWriter pWriter )
		{
			switch( _type )
			{
				case JSONNodeType.Object:
					pWriter.WriteStartObject();
					foreach( var member in _members )
					{
						pWriter.WritePropertyName( member.Key );
						member.Value.Write( pWriter );
					}
					pWriter.WriteEndObject();
					break;
				case JSONNodeType.Array:
					pWriter.WriteStartArray();
					foreach( var item in _items )
					{
						item.Write( pWriter );
					}
					pWriter.WriteEndArray();
					break;
				case JSONNodeType.String:
					pWriter.WriteStringValue( _text );
					break;
				case JSONNodeType.Number:
					pWriter.WriteRawValue( _text );
					break;
				case JSONNodeType.Bool:
					pWriter.WriteBooleanValue( _bool );
					break;
				default:
					pWriter.WriteNullValue();
					break;
			}
		}

		#endregion
	}
}
