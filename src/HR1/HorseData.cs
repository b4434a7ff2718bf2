/*
 * Inspector-set description of one horse: display name, number, and its badge, finish and photo
 * sprites.
 */
namespace HR1
{
    using System;
    using UnityEngine;

    [Serializable]
    public class HorseData
    {
        public string name;
        public int index;
        public Sprite badgeBG;
        public Sprite finishSprite;
        public Sprite horsePhoto;
    }
}
