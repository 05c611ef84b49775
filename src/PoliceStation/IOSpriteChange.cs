/*
 * Static object that cycles through its sprites on each tap and plays a tap sound. Init shows the
 * first sprite, so sprites needs at least one entry. When the object's own y rotation is non-zero,
 * Init also turns the "TouchCollider" child 180 degrees about y.
 */
using Core.Enitites;
using UnityEngine;
namespace PoliceStation 
{
    public class IOSpriteChange : IObject
    {
        private SpriteRenderer spriteRenderer;
        public Sprite[] sprites;
        private int current;
        AudioClip tapSound;
            

        public override void Init()
        {
            isStatic = true;
            tapSound = LoadTapSound();
            spriteRenderer = GetComponent<SpriteRenderer>();
            spriteRenderer.sprite = sprites[0];
            if (transform.rotation.eulerAngles.y > 0f)
            {
                transform.Find("TouchCollider").transform.Rotate(new Vector3(0f, 180f, 0f));
            }
        }
        /// <summary>
        /// Subclasses may override this to supply another clip; Init stores whatever it returns.
        /// </summary>
        public virtual AudioClip LoadTapSound()
        {
            tapSound = Resources.Load<AudioClip>("Audio/light tap");
            return tapSound;
            
        }
        public override bool OnTap(Vector2 worldPos, int pointerId)
        {  
            changeSprite();
            PlaySound(tapSound, true);
            return true;
        }
        public void changeSprite()
        {
            // Increments first, then wraps: with 3 sprites the index goes 0, 1, 2, 0.
            current = ++current % sprites.Length;
            spriteRenderer.sprite = sprites[current];
        }

        /// <summary>
        /// Always returns null, so a press never returns this object for dragging.
        /// </summary>
        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId)
        {
            return null;
        }
    }
}
