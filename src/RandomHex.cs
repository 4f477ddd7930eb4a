using UnityEngine;

namespace SixMap
{
    /// <summary>
    /// The piece to place next: one or two hexes, each with a number below the round's MaxNum.
    /// </summary>
    public class RandomHex : MonoBehaviour
    {
        public TextMesh Text;
        public int[] Nums;

        void Awake()
        {
            UIEvents.UICtrl = this;
        }

        void OnEnable()
        {
            CheckStyle(false);
        }

        /// <summary>
        /// Deals a new piece at random; single keeps it to one hex.
        /// </summary>
        public void CheckStyle(bool single)
        {
            Nums = new int[single ? 1 : Random.Range(1, 3)];
            for (int i = 0; i < Nums.Length; i++)
            {
                Nums[i] = Random.Range(1, Mathf.Max(GameManager.MaxNum, 2));
            }
            Text.text = string.Join(" ", Nums);
        }
    }
}
