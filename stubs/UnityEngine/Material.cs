// Stand-in for the Unity engine (UnityEngine): a material that keeps the shader properties set on it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

		public bool HasProperty(string pPropertyName) { return _properties.ContainsKey(pPropertyName); }

		public void SetFloat(string pPropertyName, float pValue) { _properties[pPropertyName] = pValue; }

		public void SetTexture(string pPropertyName, Texture pTexture) { _properties[pPropertyName] = pTexture; }

		public Texture GetTexture(string pPropertyName)
		{
			object value;
			return _properties.TryGetValue(pPropertyName, out value) ? value as Texture : null;
		}
	}
}
