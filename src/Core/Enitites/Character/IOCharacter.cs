/*
 * Sets up a character entity and swaps its torso between sitting and standing objects. Init loads
 * any missing audio clips, sets the id, caches the torso state objects and collects child hands
 * and mouth, which IUpdate then ticks. The StateManager on the same GameObject calls back through
 * the StateManagerDelegate methods, and CopyStateFrom toggles the sit and stand objects by state
 * name. Interactions go through the base handler first, and an interactor with id 9 then moves the
 * character into STATE_SIT.
 */
using System;
using System.Collections.Generic;
using Core.StateManagement;
using UnityEngine;

namespace Core.Enitites.Character {
    [RequireComponent (typeof (StateManager))]
    public class IOCharacter : IObject, StateManagerDelegate {
        /// <summary>
        /// STATE_DEFAULT and STATE_SIT match positions 0 and 1 of the names returned by GetStates.
        /// </summary>
        public const int STATE_DEFAULT = 0;
        public const int STATE_SIT = 1;
        public StateManager stateManager;

        private GameObject sitState;
        private GameObject standState;
        private List<IEntity> childEntities;

        public override void Init() {
            if (!pickClip) {
                pickClip = Resources.Load<AudioClip> ("Audio/character_pick");
            }

            if (!releasedClip) {
                releasedClip = Resources.Load<AudioClip> ("Audio/character drop");
            }

            id = 100;

            // Kept ahead of SetState below, because CopyStateFrom dereferences sitState and
            // standState.
            InitBodyParts ();

            stateManager = GetComponent<StateManager> ();
            childrenIE = new SortedDictionary<int, IEntity> ();
            // Registers these interactor ids with the inherited release filter.
            onReleaseFilter.AddInteractors (new int[] {
                3,
                5,
                6,
                9,
                25,
            });

            stateManager.SetState (STATE_DEFAULT);
            
            childEntities = new List<IEntity>();
            
            // Only the hands and the single mouth found here get IEUpdate calls from IUpdate.
            childEntities.AddRange( GetComponentsInChildren<IEHand>() );
            childEntities.Add( GetComponentInChildren<IEMouth>() );
        }

        public override void IUpdate() {
            base.IUpdate ();
            
            foreach ( IEntity entity in childEntities ) {
                // Skips entries that are missing or destroyed, such as a mouth that
                // GetComponentInChildren did not find.
                if(!entity)
                    continue;
                
                entity.IEUpdate();
            }
        }

        void InitBodyParts() {
            // Both paths must exist under Body/Torso; a missing child makes Find return null, and
            // the .gameObject access then throws.
            sitState = transform.Find ("Body").Find ("Torso").Find ("Sit State").gameObject;
            standState = transform.Find ("Body").Find ("Torso").Find ("Stand State").gameObject;
        }

        protected override void OnSelected() {
            base.OnSelected ();
            stateManager.SetState (STATE_DEFAULT);
            AnalyticsLog.LogEvent ("Character_Selected", "Name", name);
        }

        #region StateManager Delegate

        public virtual string[] GetStates() {
            return new string[] {
                "Default",
                "Sitting",
                "Sleeping"
            };
        }

        public virtual Type GetStateType() {
            return typeof (IOCharacterState);
        }

        public virtual void CopyStateTo (IState toState) {
        }

        public virtual void CopyStateFrom (IState newState) {
            IOCharacterState cState = newState as IOCharacterState;

            // Compares the state object's name against the strings listed in GetStates; any other
            // name leaves both objects unchanged.
            if ( cState.name == "Default") {
                sitState.SetActive( false );
                standState.SetActive( true );
            }
            else if ( cState.name == "Sitting") {
                sitState.SetActive( true );
                standState.SetActive( false );
            }
            else if ( cState.name == "Sleeping") {
                
            }
        }

        #endregion

        public override bool OnHandleInteractor (IEntity interactor) {
            // A parent with id 6 blocks all interactions before the base handler runs.
            if (Parent && Parent.id == 6) {
                return false;
            }

            if (base.OnHandleInteractor (interactor)) {
                int id = interactor.id;
                // Only id 9 gets extra handling; every other interactor the base accepts still
                // returns true.
                switch (id) {
                    case 9:
                        stateManager.SetState (STATE_SIT);
                        break;
                }

                return true;
            }
            return false;
        }

        public override void OnRegistered () {
            base.OnRegistered ();
            
            // Re-resolves the InteractiveSystem for child hands, mouth and head, so each registers
            // with the nearest system above it.
            var hands = GetComponentsInChildren<IEHand> ();
            foreach ( var hand in hands ) {
                hand.SetISystem ();
            }
            
            GetComponentInChildren<IEMouth>()?.SetISystem();
            GetComponentInChildren<IEHead> ().SetISystem ();
        }

        public override bool OnTap (Vector2 worldPos, int pointerId) {
            return true;
        }

        public void SetStatic (bool status) {
            isStatic = status;
        }
    }
}
