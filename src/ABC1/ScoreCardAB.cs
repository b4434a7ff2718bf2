/*
 * Only holds an inspector-assigned array of Transform references.
 */
using UnityEngine;

namespace ABC1
{    
    public class ScoreCardAB : MonoBehaviour
    {
        public Transform[] gamePlayHis;
    }
}
