using System;
using System.Collections.Generic;
using UnityEngine;

namespace DallenexAPI {
	/// <summary>
	/// The overlay's column of view buttons. Each button shows its view when tapped and is shown
	/// only in the login state its type names.
	/// </summary>
	public class DallenexMenu {
		public enum ButtonType {
			ShowAlways,
			ShowOnLogin,
			ShowOnLogout,
			ShowOnlyOnSelf
		}

		class Button {
			public InputElement element;
			public Type viewType;
			public ButtonType type;
		}

		public MenuSelector menuSelector;

		private readonly DallenexClientAPI client;
		private readonly DallenexOverlay overlay;
		private readonly List<Button> buttons = new List<Button>();
		private bool isEnabled = true;
		private Type currentType;

		public DallenexMenu(DallenexClientAPI client, DallenexOverlay overlay) {
			this.client = client;
			this.overlay = overlay;
		}

		public void CreateMenu(GameObject menuSelectorPrefab, GameObject parent) {
			GameObject selector = UnityEngine.Object.Instantiate(menuSelectorPrefab) as GameObject;
			selector.transform.parent = parent.transform;
			menuSelector = selector.GetComponent<MenuSelector>();
			// The overlay starts closed: its column takes keys only once a view hands it focus.
			menuSelector.Pause(true);
			// Each point is named as the view its button shows.
			menuSelector.onSelectMenuItem += id => { if (isEnabled) overlay.ShowView<BaseDallenexView>(id); };
		}

		public void AddButton(InputElement button, Type viewType, GeekSpriteReference icon, ButtonType type) {
			button.gameObject.name = viewType.Name;
			buttons.Add(new Button { element = button, viewType = viewType, type = type });
			button.inputAction += HandleInputAction;
			UpdatePositions();
		}

		void HandleInputAction(InputElement element, InputElement.InputAction action, IInput input) {
			if (!isEnabled || action != InputElement.InputAction.DOWN) return;
			Button button = buttons.Find(b => b.element == element);
			overlay.ShowView<BaseDallenexView>(button.viewType.Name);
		}

		public void SetCurrent(IDallenexOverlayView view) {
			currentType = view.GetType();
		}

		public void Enable() {
			isEnabled = true;
		}

		public void Disable() {
			isEnabled = false;
		}

		public void Update() {}

		/// <summary>Shows the buttons for the login state, one under another, each with its selector point.</summary>
		public void UpdatePositions() {
			float y = 0f;
			foreach (Button button in buttons) {
				bool shown = button.type == ButtonType.ShowAlways
					|| (button.type == ButtonType.ShowOnLogin && client.isLoggedIn)
					|| (button.type == ButtonType.ShowOnLogout && !client.isLoggedIn)
					|| (button.type == ButtonType.ShowOnlyOnSelf && client.isLoggedIn && !client.userManager.localUser.isGuest());
				button.element.gameObject.SetActive(shown);
				ModalityMenuFramework.MenuSelectorPoint point = menuSelector.GetPointById(button.viewType.Name);
				if (point != null) point.gameObject.SetActive(shown);
				if (shown) {
					button.element.transform.localPosition = new Vector3(0f, y, 0f);
					if (point != null) point.transform.position = button.element.transform.position;
					y -= 0.3f;
				}
			}
		}

		/// <summary>Gives the keyboard highlight back to the menu column.</summary>
		public void Highlight() {
			menuSelector.Resume();
		}
	}
}
