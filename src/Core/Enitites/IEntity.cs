/*
 * Base class for interactive entities built around a BoxCollider2D. Each entity registers with the
 * nearest InteractiveSystem among its parents on Awake, and registers or unregisters again as it
 * is enabled or disabled. Bounds helpers read the collider's world bounds for overlap and
 * placement checks. SetParent moves the transform and notifies the old and new parent entities,
 * while PlaySound and LateExec wrap the entity's own AudioSource and coroutines.
 */
using Core.Systems;
using Library.Attributes;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Core.Enitites {
    [RequireComponent (typeof (BoxCollider2D))]
    public abstract class IEntity : MonoBehaviour {
        [ReadOnly, SerializeField]
        protected InteractiveSystem iSystem;
        
        /// <summary>
        /// Keyed by collider instance id, since GetIEByInstanceId looks children up by that key; it
        /// stays null unless a subclass creates it.
        /// </summary>
        protected SortedDictionary<int, IEntity> childrenIE;
        public readonly IFilter onReleaseFilter = new IFilter();
        [ReadOnly]
        public int id;
        public const int EMPTY = -999;
        private BoxCollider2D mainCollider;
        protected AudioSource audioSource;
        private IEntity parent;

        public abstract void Init();

        /// <summary>
        /// Fetched lazily and cached; the required BoxCollider2D sits on the same GameObject.
        /// </summary>
        public virtual BoxCollider2D MainCollider {
            get {
                if (mainCollider == null) {
                    mainCollider = GetComponent<BoxCollider2D> ();
                }

                return mainCollider;
            }
        }
        public float Left {
            get {
                return MainCollider.bounds.min.x;
            }
        }
        public float Right {
            get {
                return MainCollider.bounds.max.x;
            }
        }
        public float Top {
            get {
                return MainCollider.bounds.max.y;
            }
        }
        public float Bottom {
            get {
                return MainCollider.bounds.min.y;
            }
        }
        public float Width {
            get {
                return MainCollider.bounds.size.x;
            }
        }
        public float Height {
            get {
                return MainCollider.bounds.size.y;
            }
        }

        public IEntity Parent {
            get {
                return parent;
            }
        }

        protected virtual void Awake () {
            
            gameObject.layer = LayerMask.NameToLayer ("Layer_8");
            if (! audioSource) {
                audioSource = gameObject.AddComponent<AudioSource> ();
            }

            // Resolves the system from the parent chain as soon as the entity is created.
            SetISystem ();
        }

        public virtual void IEUpdate () {
        }

        public InteractiveSystem GetISystem () {
            return iSystem;
        }

        public void SetISystem () {
            SetISystem (GetComponentInParent<InteractiveSystem> ());
        }

        public void SetISystem (InteractiveSystem iSys) {
            // Returning early on the same system avoids unregistering and re-registering.
            // Otherwise the old system drops this entity before the new one receives it, and a
            // null system leaves it unregistered.
            if (iSystem == iSys) {
                return;
            }

            if (iSystem) {
                iSystem.UnRegisterIEntity (this);
            }

            iSystem = iSys;
            if (iSystem) {
                iSystem.RegisterIEntity (this);
            }
        }

        void OnEnable () {
            if (iSystem) {
                iSystem.RegisterIEntity (this);
            }
        }

        void OnDisable () {
            if (iSystem) {
                iSystem.UnRegisterIEntity (this);
            }
        }

        /// <summary>
        /// Returns the collider's instance id rather than this component's, matching the keys used
        /// by GetIEByInstanceId.
        /// </summary>
        public int GetInstanceID () {
            return MainCollider.GetInstanceID ();
        }

        public virtual void OnRegistered () {
        }

        public virtual void OnUnRegistered () {
        }

        public virtual bool OnHandleInteractee (IObject interactee) {
            return false;
        }

        public virtual bool OnObstructInteractee (IObject interactee) {
            return false;
        }

        internal virtual IEntity GetIEByInstanceId (int instanceId) {
            if (GetInstanceID () == instanceId) {
                return this;
            }
            if (childrenIE != null && childrenIE.ContainsKey (instanceId)) {
                return childrenIE[instanceId];
            }

            return null;
        }

        /// <summary>
        /// A null parent reattaches the transform under the InteractiveSystem, resolving it first
        /// if unset. The old parent gets OnChildRemoved before the field changes and the new parent
        /// gets OnChildAttached after, so each callback sees the matching Parent.
        /// </summary>
        public virtual void SetParent (IEntity parent, Transform parentTransform = null) {
            if (parent) {
                transform.SetParent (parentTransform ? parentTransform : parent.transform);
            } else {
                if (iSystem == null) {
                    SetISystem ();
                }
                transform.SetParent (iSystem.transform);
            }

            if (this.parent) {
                this.parent.OnChildRemoved (this);
            }

            this.parent = parent;

            if (this.parent) {
                this.parent.OnChildAttached (this);
            }
        }

        /// <summary>
        /// Strict comparisons mean boxes that only share an edge do not overlap.
        /// </summary>
        public bool IsOverlapAABB(IEntity iEntity) {
            return iEntity.Left < Right
                   && iEntity.Right > Left
                   && iEntity.Top > Bottom
                   && iEntity.Bottom < Top;
        }

        public bool IsOverlapPoint(Vector2 worldPoint) {
            return MainCollider && MainCollider.OverlapPoint( worldPoint );
        }

        /// <summary>
        /// Solves for the transform y that puts the collider's bottom at the given height. With
        /// bottom 1, Height 2 and offset.y 0.5, the result is 1 + 1 - 0.5 = 1.5; x and z are kept.
        /// </summary>
        public Vector3 PositionAfterSettingBottom(float bottomInWorld) {
            Vector3 rPos = transform.position;

            rPos.y = bottomInWorld + Height / 2 - MainCollider.offset.y;

            return rPos;
        }
        
        private AudioClip audioSourceClip;

        /// <summary>
        /// With force false, a call for the clip that is still playing does nothing, and any other
        /// call stops the current playback before starting the new clip. The tracked clip is
        /// cleared once the source falls silent, so a finished clip can play again.
        /// </summary>
        protected void PlaySound(AudioClip clip, bool force = true) {
            if ( !clip || !SceneManager.soundEnabled) {
                return;
            }

            if (!audioSource.isPlaying) {
                audioSourceClip = null;
            }

            if (force || audioSourceClip != clip) {
                if (audioSource.isPlaying) {
                    StopSound ();
                }
                audioSourceClip = clip;
                audioSource.PlayOneShot (clip);
            }
            
        }

        protected void StopSound() {
            audioSource.Stop ();
            audioSourceClip = null;
        }

        public virtual void OnChildAttached (IEntity child) {
            Debug.Log ("OnChildAttached(" + child.name + ")", gameObject);
        }

        public virtual void OnChildRemoved (IEntity child) {
            Debug.Log ("OnChildRemoved(" + child.name + ")", gameObject);
        }

        /// <summary>
        /// A null waitCondition defers the action by one frame. The coroutine runs on this
        /// component, so it stops if the GameObject is deactivated or destroyed.
        /// </summary>
        public Coroutine LateExec (Action action, YieldInstruction waitCondition = null) {
            return StartCoroutine (LateExecCoroutine (action, waitCondition));
        }

        IEnumerator LateExecCoroutine (Action action, YieldInstruction waitCondition) {
            yield return waitCondition;
            action.Invoke ();
        }

        /// <summary>
        /// The default finishes after a single frame without moving anything.
        /// </summary>
        public virtual IEnumerator ResetPosition () {
            yield return null;
        }
    }
}
