using System.Collections.Generic;
using UnityEngine;

namespace SixMap
{
    /// <summary>
    /// One cell of the hexagon board built by GameManager.CreatMap, row Vertical and column
    /// Horizontal, with the cells around it.
    /// </summary>
    public class Map : MonoBehaviour
    {
        public int Vertical;
        public int Horizontal;
        public Map[][] MapArray;
        public RandomHex rh;
        public List<Map> Arround = new List<Map>();
        /// <summary>
        /// The number in the cell; 0 is empty.
        /// </summary>
        public int Num = 0;

        /// <summary>
        /// Links this cell with its neighbours that are already built, both ways: the one to its left
        /// and the two above. Rows grow by one down to the middle row, then shrink, so the cells above
        /// are at j-1 and j in the upper half and at j and j+1 below the middle.
        /// </summary>
        public void SetArround()
        {
            Link(Vertical, Horizontal - 1);
            if (Vertical < GameManager.Length)
            {
                Link(Vertical - 1, Horizontal - 1);
                Link(Vertical - 1, Horizontal);
            }
            else
            {
                Link(Vertical - 1, Horizontal);
                Link(Vertical - 1, Horizontal + 1);
            }
        }

        void Link(int i, int j)
        {
            if (i < 0 || j < 0 || j >= MapArray[i].Length)
            {
                return;
            }
            Arround.Add(MapArray[i][j]);
            MapArray[i][j].Arround.Add(this);
        }

        public void Clear()
        {
            Num = 0;
        }
    }
}
