/*
 * Returns 0 or 1 with odds that tilt away from the last result.
 */
using UnityEngine;

namespace PelraVio
{
    public class NormetiaRandom
    {
        private float pivot;
        public NormetiaRandom()
        {
            this.pivot = 0.55f;
        }

        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Pivot starts at 0.55: a 0 lowers it to 0.45, making the next 0 less likely; it has no
        /// bound.
        /// </summary>
        public int rand01()
        {
            if (Random.value < pivot)
            {
                pivot -= 0.1f;
                return 0;
            }
            else
            {
                pivot += 0.1f;
                return 1;
            }
        }
    }
}
