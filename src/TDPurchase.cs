using System.Collections.Generic;
#pragma warning disable 0219
namespace SydaTia.Game
{
    /// <summary>
    /// One row of the purchase table, keyed by a string id. A diamond pack has ItemID 1 and
    /// ItemNum diamonds (price 0: paid by watching an ad); a package has the id of its shop row and
    /// ItemID 0. LocalPriceString, when set, is shown instead of the formatted price.
    /// </summary>
    public class TDPurchase
    {
        private string m_Id;

        private string m_LocalPriceString;

        private EInt m_ItemID = ( EInt )0;

        private EInt m_ItemNum = ( EInt )0;

        private float m_Price = 0f;

        private EInt m_PurchaseState = ( EInt )0;

        public TDPurchase()
        {

        }

        public void Reset()
        {

        }

        public string id
        {
            get
            {
                return m_Id;
            }
        }

        public int itemID
        {
            get
            {
                return m_ItemID;
            }
        }

        public int itemNum
        {
            get
            {
                return m_ItemNum;
            }
        }

        public string localPriceString
        {
            get
            {
                return m_LocalPriceString;
            }
        }

        public float price
        {
            get
            {
                return m_Price;
            }
        }

        /// <summary>
        /// The PurchaseState column as the enum; an absent column reads as 0.
        /// </summary>
        public PurchaseState GetPurchaseState()
        {
            return ( PurchaseState )( int )m_PurchaseState;
        }


        /// <summary>
        /// Reads fields until MoreFieldOnRow returns -1. filedIndex turns the column position
        /// nToken into a case number from GetFieldHeadIndex; other numbers assign nothing.
        /// </summary>
        public void ReadRow(Ixberex.DataStreamReader dataR, int[] filedIndex)
        {
            int nToken = 0;
    
            while((nToken = dataR.MoreFieldOnRow()) != -1)
            {
                switch(filedIndex[nToken]) 
                {
                    case 0:
                        m_Id = dataR.ReadString();
                        break;
                    case 1:
                        m_ItemID = dataR.ReadInt();
                        break;
                    case 2:
                        m_ItemNum = dataR.ReadInt();
                        break;
                    case 3:
                        m_LocalPriceString = dataR.ReadString();
                        break;
                    case 4:
                        m_Price = dataR.ReadFloat();
                        break;
                    case 5:
                        m_PurchaseState = dataR.ReadInt();
                        break;
                }
            }
        }

        /// <summary>
        /// Maps header names to the case numbers in ReadRow. A key or number changed here must be
        /// changed there too, or that column is never stored.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indices = new Dictionary<string, int>( )
                {
                    {
                        "Id",0
                    },

                    {
                        "ItemID",1
                    },

                    {
                        "ItemNum",2
                    },

                    {
                        "LocalPriceString",3
                    },

                    {
                        "Price",4
                    },

                    {
                        "PurchaseState",5
                    },

                };
            return indices;
        }
    }
}
#pragma warning restore 0219
