#if UNITY_EDITOR
using UnityEngine;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;


#endif

namespace Ixberex
{
	public delegate void DTableOnParse( byte[] data );
}
