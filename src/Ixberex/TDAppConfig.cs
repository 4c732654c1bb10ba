using System.Collections.Generic;
#if UNITY_EDITOR
using System.Collections.Generic;
using UnityEngine;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

#endif

namespace Ixberex
{
	public class TDAppConfig
	{

		private string m_Id;
		private string m_Value;

		public TDAppConfig()
		{

		}

		public void Reset()
		{

		}

		
		public string id
		{
			get { return m_Id; }
		}
		
		public string value
		{
			get { return m_Value; }
		}
		

		public void ReadRow( DataStreamReader dataR, int[] filedIndex )
		{
			while ( true )
			{
				int nToken = dataR.MoreFieldOnRow();
				if ( -1 == nToken )
				{
					break;
				}
				switch ( filedIndex[nToken] )
				{
					case 0:
					{
						m_Id = dataR.ReadString();
						break;
					}
					case 1:
					{
						m_Value = dataR.ReadString();
						break;
					}
					default:
						break;
				}
			}
		}

		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> _result = new Dictionary<string, int>( 2 );
			_result.Add( "Id", 0 );
			_result.Add( "Value", 1 );
			return _result;
		}

        
	}
}
