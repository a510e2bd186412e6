/*
 * Defines an abstract game that keeps a popup service and UI camera, then hands off to the base
 * initialization. It builds the HUD from a prefab, wired to the UI camera and the bubble shooter,
 * and starts play by running the shooter and switching the HUD on.
 */
using QuameVio.BubbleShooter;
using UnityEngine;

namespace QuameVio.PacPop
{
    public abstract class Game : BaseGame
	{
        [Space(5)]
        [Header("Base Prefabs")]
        [SerializeField] protected BubbleShooter.BubbleShooter bubbleShooterPrefab;
        [SerializeField] protected BaseGameplayHUD hudPrefab;

        protected PopupService popupService;

        protected Camera uiCamera;

        public virtual void Init(PopupService popupService, Camera uiCamera)
        {
            // Fields are assigned before base.Init() so they are already set when base
            // initialization runs.
            this.popupService = popupService;
            this.uiCamera = uiCamera;

            base.Init();
        }

        protected override BaseGameplayHUD InitializeHUD()
        {
            BaseGameplayHUD hudEntity = Instantiate(hudPrefab);
            hudEntity.Init(uiCamera, bubbleShooter);

            return hudEntity;
        }

        protected override void StartGame()
        {
            bubbleShooter.StartGame();
            gameplayHud.isOn = true;
        }
	}
}
