/*
 * Runs one overlay panel that lasts across scene loads. Init creates it from a resource, and the
 * static Open, Close and Toggle calls flip a private open flag that shows the grayout and raises
 * onVisibilityChanged. FixedUpdate eases the container toward the open or closed position, and
 * when a close finishes sliding it closes the current view. Views are loaded by resource name,
 * parented under the container, slid in and handed to the menu. Version, extension and connection
 * checks may put an error view in their place. Static members reach the panel through instance, so
 * Init must run first.
 */
using System;
using UnityEngine;
using DallenexAPI;

[RequireComponent(typeof(CameraInputHandler))]
public class DallenexOverlay : MonoBehaviour {
	public const string TRACKING_LOGIN = "dallenex_login";
	public const string TRACKING_REGISTER = "dallenex_register";
	public const string TRACKING_FACEBOOKCONNECT = "dallenex_facebookconnect";
	/// <summary>
	/// ShowView looks this key up to record the name of each panel shown while the overlay is open.
	/// </summary>
	public const string TRACKING_VIEW_PANEL = "dallenex_viewpanel";

	private enum Orientation {
		LANDSCAPE = 0,
		PORTRAIT = 1,
	}


	/// <summary>
	/// Reference width in pixels. screenWidthRatio is Screen.width divided by this, so a
	/// 1280-pixel-wide screen gives 2.
	/// </summary>
	private const float ORIGINAL_SIZE = 640f;
	private const string LAYER_NAME = "Dallenex";
	private const string SCROLL_LAYER_NAME = "Dallenex_Scroll";
	
	/// <summary>
	/// Resource name loaded by ShowDefaultView. The prefab's root must carry a BaseDallenexView.
	/// </summary>
	public string defaultPanel = "DallenexOverlayChallengeView";
	
	public delegate void OnVisibilityChanged(bool isOpen);
	/// <summary>
	/// Raised by the isOpen setter with the new state. Open and Close return early when nothing
	/// would change, so listeners see only real changes.
	/// </summary>
	public static event OnVisibilityChanged onVisibilityChanged;
	private static DallenexOverlay _instance = null;
	
	public static DallenexOverlay instance {
		get {
			return _instance;
		}
	}

	/// <summary>
	/// Only the first call creates the overlay; later calls are ignored, extension argument
	/// included. Awake and OnEnable run inside Instantiate, before _instance and extension are
	/// assigned, so they must not use either.
	/// </summary>
	public static void Init(DallenexExtension extension) {
		if (_instance == null) {
			_instance = (Instantiate(Resources.Load("DallenexOverlay")) as GameObject).GetComponent<DallenexOverlay>();
			DontDestroyOnLoad(_instance.gameObject);

			_instance.extension = extension;
		}
	}

	private DallenexAPI.DallenexClientAPI client;
	
	private bool _isOpen = false;   // the real version, no BroadcastMessage
	/// <summary>
	/// Setting it only toggles the grayout and notifies listeners. The panel itself moves later, as
	/// FixedUpdate slides it toward the matching position.
	/// </summary>
	private bool isOpen {
		get {
			return _isOpen;
		}
		set {
			_isOpen = value;
			
			grayout.SetActive(_isOpen);
			
			if(onVisibilityChanged != null) {
				onVisibilityChanged(isOpen);
			}
		}
	}
	
	public DallenexAPI.IDallenexOverlayView currentView;
	public GameObject container;
	public GameObject backgroundContainer;
	public GameObject grayout;
	public DallenexOverlayLoader loader;
	
	public float screenWidthRatio {
		get {
			return ((float) Screen.width) / ORIGINAL_SIZE;
		}
	}
	
	/// <summary>
	/// screenWidthRatio divided by the camera's pixel width. At 1280 pixels this is 2/1280 =
	/// 0.0015625, and ShowAlert multiplies it by 125 to get an offset of about 0.195 world units.
	/// </summary>
	public float worldToPixel {
		get {
			return screenWidthRatio / camera.pixelWidth;
		}
	}
	
	
	public InputElement closeButton;
	
	public DallenexAPI.DallenexMenu menu;
	public GameObject menuButtonPrefab;
	private float squareSize;
	
	private InputElement currentAdvert;
	private DallenexAPI.DallenexAlertHandler alertHandler = new DallenexAPI.DallenexAlertHandler();
	private DallenexAPI.DallenexAdvertHandler advertHandler = new DallenexAPI.DallenexAdvertHandler();
	private DallenexAPI.Advert currentAdvertData;

	public DallenexExtension extension;

	/// <summary>
	/// Resolved through instance on every read, so it needs Init to have run. Text fields read it
	/// in their Awake.
	/// </summary>
	static public CameraInputHandler mainCamera {
		get {
			return instance.GetComponent<CameraInputHandler>();
		}
	}
	
	public GameObject menuSelectorPrefab;
	
	
	void OnEnable() {
		DallenexClientAPI.OnUserLoginStateChange += HandleLoginStateChange;
		closeButton.inputAction += HandleCloseButtonInputAction;
		advertHandler.OnAdvertLoaded += HandleAdvertLoaded;

		FacebookWrapper.OnUserDataUpdated += HandleFacebookLogin;
		
		// The advert element is created later by HandleAdvertLoaded. Re-enabling attaches its
		// click handler again, to match the removal in OnDisable.
		if(currentAdvert != null) {
			currentAdvert.inputAction += HandleAdvertClicked;
		}
		
		menu.Enable();
	}
	
	void OnDisable() {
		DallenexClientAPI.OnUserLoginStateChange -= HandleLoginStateChange;
		closeButton.inputAction -= HandleCloseButtonInputAction;
		advertHandler.OnAdvertLoaded -= HandleAdvertLoaded;

		FacebookWrapper.OnUserDataUpdated -= HandleFacebookLogin;
		
		if(currentAdvert != null) {
			currentAdvert.inputAction -= HandleAdvertClicked;
		}
		
		menu.Disable();
	}
	
	/// <summary>
	/// Sends the Facebook credentials held by FacebookWrapper to the server. The loader blocks
	/// overlay input until the callback hides it, whatever the result.
	/// </summary>
	void HandleFacebookLogin () {
		ShowLoader("Connecting to Facebook..");

		client.HandleRequest<FacebookSyncRequest, FacebookSyncRequestResult>( 
		        new FacebookSyncRequest( FacebookWrapper.facebookID, FacebookWrapper.facebookToken, FacebookWrapper.facebookEmail, FacebookWrapper.facebookName ),
		        (request, result, state) => {
			HideLoader();
			return;   
		});
	}
	
	/// <summary>
	/// The new button is parented beside the background container, under that container's parent.
	/// It is registered with the menu under typeof(T), together with its icon and button type.
	/// </summary>
	static public void AddButton<T>(GeekSpriteReference icon, DallenexAPI.DallenexMenu.ButtonType type) where T : BaseDallenexView {
		var button = Instantiate(instance.menuButtonPrefab) as GameObject;
		button.transform.parent = instance.backgroundContainer.transform.parent;
		
		instance.menu.AddButton(button.GetComponent<InputElement>(), typeof(T), icon, type);
	}
	
	/// <summary>
	/// Any earlier advert is removed first. The new one is placed under the background container at
	/// a fixed offset, rotation and scale, then made clickable. Once currentAdvertData is set, the
	/// landscape open position moves further in, to -1.5 instead of -0.9.
	/// </summary>
	private void HandleAdvertLoaded(Advert advert) {
		RemoveCurrentAdvert();
		currentAdvertData = advert;
		
		
		backgroundContainer.transform.localPosition = new Vector3(0f, 0f, 0f);
		GameObject adv = advertHandler.GetAdvert(advert);
		adv.transform.parent = backgroundContainer.transform;
		adv.transform.localPosition = new Vector3(1.2f, 0f, -2.2f);
		adv.transform.localRotation = Quaternion.Euler(90f, 180f, 0f);
		adv.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
		
		currentAdvert = adv.AddComponent<InputElement>();
		currentAdvert.inputAction += HandleAdvertClicked;
	}
	
	/// <summary>
	/// Keyed on currentAdvertData, so it does nothing when no advert is shown, and a second call
	/// does nothing.
	/// </summary>
	private void RemoveCurrentAdvert() {
		if(currentAdvertData != null) {
			currentAdvertData = null;
			
			currentAdvert.inputAction -= HandleAdvertClicked;
			Destroy(currentAdvert.gameObject);
			currentAdvert = null;
		}
	}
	
	/// <summary>
	/// Acts on press only. The advert is reported to the extension, its action is run, and it is
	/// then removed, so a second press cannot fire it again.
	/// </summary>
	private void HandleAdvertClicked(InputElement element, InputElement.InputAction action, IInput input) {
		if(action == InputElement.InputAction.DOWN && currentAdvertData != null) {
			extension.AdvertClicked(currentAdvertData);
			RemoteActionManager.HandleRemoteAction(currentAdvertData.action);
			RemoveCurrentAdvert();
		}
	}
	
	private void HandleCloseButtonInputAction(InputElement element, InputElement.InputAction action, IInput input) {
		Close();
	}
	
	/// <summary>
	/// A login or a registration switches to the default view; any other change only repositions
	/// the menu.
	/// </summary>
	private void HandleLoginStateChange(DallenexClientAPI.LoginChangeState change, DallenexAPI.User user) {
		extension.OnLoginStateChanged( change );
		
		if(change == DallenexClientAPI.LoginChangeState.LOGIN || change == DallenexClientAPI.LoginChangeState.REGISTERED) {
			ShowDefaultView();
		}
		
		menu.UpdatePositions();
	}

	/// <summary>
	/// Stays true from Close until FixedUpdate lands the panel on its closed position. At that
	/// point the current view is closed and the flag is cleared.
	/// </summary>
	private bool isDoingClose = false;
	/// <summary>
	/// Only pauses the menu selector and clears the open flag. The current view stays on screen
	/// while the panel slides out.
	/// </summary>
	public static void Close() {
		if(!instance.isOpen) return;
		instance.isDoingClose = true;
		instance.menu.menuSelector.Pause(true);
		instance.isOpen = false;
	}
	
	public static void Toggle() {
		if(instance.isOpen) {
			Close();
		} else {
			Open();
		}
	}
	
	/// <summary>
	/// Adverts are preloaded on every open. Logged-in users get the default view and everyone else
	/// the welcome view.
	/// </summary>
	public static void Open() {
		if(instance.isOpen) return;
		
		// A close still sliding is called off, so the view shown below is not closed when it ends.
		instance.isDoingClose = false;
		instance.isOpen = true;
		
		instance.advertHandler.PreloadNow();
		if(instance.client.isLoggedIn) {
			instance.ShowDefaultView();
		} else {
			instance.ShowView<DallenexOverlayWelcomeView>();
		}
	}
	
	/// <summary>
	/// Open until the panel has slid away, so the Escape that closes it is not also seen by the
	/// menu beneath in the same frame.
	/// </summary>
	public static bool IsOpen() {
		return instance.isOpen || instance.isDoingClose;
	}

	/// <summary>
	/// Turns off the camera input handler and clears pending inputs so taps cannot reach the panel
	/// while loading. HideLoader turns it back on. The message is shown in upper case.
	/// </summary>
	public void ShowLoader(string text) {
		loader.gameObject.SetActive(true);
		loader.SetLoadingMessage(text.ToUpper() );
		
		GetComponent<CameraInputHandler>().enabled = false;
		GetComponent<CameraInputHandler>().ClearInputs();
	}
	
	public void HideLoader() {
		loader.gameObject.SetActive(false);
		GetComponent<CameraInputHandler>().enabled = true;
	}
	
	void Awake() {
		grayout.SetActive(false);
		client = DallenexAPI.DallenexClientAPI.instance;
		menu = new DallenexAPI.DallenexMenu(client, this);
		
		menu.CreateMenu(menuSelectorPrefab, gameObject);
		
		// Draws only the two Dallenex layers. Clearing depth alone keeps the game drawn by other
		// cameras visible underneath.
		camera.cullingMask = (1 << LayerMask.NameToLayer(LAYER_NAME)) | (1 << LayerMask.NameToLayer(SCROLL_LAYER_NAME));
		
		camera.clearFlags = CameraClearFlags.Depth;
		// The panel starts with the loader hidden and input enabled. Rescale sets up the
		// orthographic camera and parks the container at its closed position.
		HideLoader();
		Rescale();
	}
	
	void Start () {
		UpdateLayers();
		FacebookWrapper.Init();
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Close();
		}
		
		menu.Update();
	}
	
	/// <summary>
	/// Each fixed step moves the container a tenth of the remaining distance. From 1 unit away it
	/// reaches 0.9, then 0.81, and comes within 0.0015 after about 62 steps, where it snaps onto
	/// the target.
	/// </summary>
	void FixedUpdate() {
		alertHandler.Update(Time.deltaTime);
		
		if(isOpen) {
			UpdateLayers();
		}
		
		Vector3 target = isOpen ? GetOpenPosition() : GetClosedPosition();
		Vector3 delta = container.transform.position - target;
		if(delta.magnitude > 0.0015f) {
			container.transform.position -= delta * 0.1f;
			delta = container.transform.position - target;
			// The snap, and the end-of-close work, happen only on the step that crosses the
			// threshold.
			if(delta.magnitude <= 0.0015f) {
				container.transform.position = target;
				if(isDoingClose) {
					CloseCurrentView();
					isDoingClose = false;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Set by Rescale from the screen's aspect; it chooses which formula the two position methods
	/// use.
	/// </summary>
	private Orientation currentOrientation = Orientation.LANDSCAPE;
	
	/// <summary>
	/// In landscape the panel is parked past the right edge of the viewport, 1.2 right and 1 up, at
	/// depth 3. In portrait it sits below the bottom centre by 1.5 squares, minus the background
	/// container's local offset.
	/// </summary>
	private Vector3 GetClosedPosition() {
		if(currentOrientation == Orientation.LANDSCAPE) {
			return camera.ViewportToWorldPoint(new Vector3(1f, 0f, 3f)) + new Vector3(1.2f, 1f, 0f);
		} else {
			return camera.ViewportToWorldPoint(new Vector3(0.5f, 0f, 0f)) + new Vector3(0f, -squareSize * 1.5f, 3f) - backgroundContainer.transform.localPosition;	
		}
	}
	
	/// <summary>
	/// In landscape the open position comes 0.9 in from the right edge, or 1.5 when an advert is
	/// shown. In portrait it rises one square above the bottom centre.
	/// </summary>
	private Vector3 GetOpenPosition() {
		if(currentOrientation == Orientation.LANDSCAPE) {
			return camera.ViewportToWorldPoint(new Vector3(1f, 0f, 3f)) + new Vector3(currentAdvertData == null ? -0.9f : -1.5f, 1f, 0f);
		} else {
			return camera.ViewportToWorldPoint(new Vector3(0.5f, 0f, 0f)) + new Vector3(0f, squareSize, 3f);	
		}
	}
	
	/// <summary>
	/// A square screen counts as portrait. squareSize is the smaller ratio plus 0.1: at 1280x720
	/// the ratios are 2 and 1.125, giving landscape and a squareSize of 1.225. The container snaps
	/// to its closed position, even if the overlay is open.
	/// </summary>
	public void Rescale() {
		float widthRatio = ((float) Screen.width) / ORIGINAL_SIZE;
		float heightRatio = ((float) Screen.height) / ORIGINAL_SIZE;
		Debug.Log(Screen.width + " " + Screen.height);
		currentOrientation = (widthRatio > heightRatio) ? Orientation.LANDSCAPE : Orientation.PORTRAIT;
		
		camera.orthographic = true;
		camera.orthographicSize = 1f;
		
		squareSize = currentOrientation == Orientation.LANDSCAPE ? heightRatio : widthRatio;
		squareSize += 0.1f;
		
		container.transform.position = GetClosedPosition();
	}
	
	void UpdateLayers() {
	}
	
	public static void ClearAllAlerts() {
		instance.alertHandler.ClearAll();
	}

	static public DallenexAlert ShowAlert(string text) {
		return ShowAlert(text, 2.5f);
	}
	
	/// <summary>
	/// The open and closed positions are recomputed from the camera on each call. The alert starts
	/// 125 pixel-units above the top-right corner and is queued; alertHandler.Update in FixedUpdate
	/// then moves it.
	/// </summary>
	static public DallenexAlert ShowAlert(string text, float time) {
		GameObject GO = Instantiate(Resources.Load("DallenexAlert")) as GameObject;
		GO.transform.parent = instance.transform;
		GO.transform.localScale = Vector3.one;
		DallenexAlert alert = GO.GetComponent<DallenexAlert>();
		alert.SetText(text);
		instance.alertHandler.openPosition = instance.camera.ViewportToWorldPoint(new Vector3(1f, 1f, 0f));
		instance.alertHandler.closedPosition = instance.camera.ViewportToWorldPoint(new Vector3(1f, 1f, 0f)) + new Vector3(0f, instance.worldToPixel * 125f, 0f);
		alert.transform.position = instance.alertHandler.closedPosition;
		alert.lifeTime = time;
		instance.alertHandler.Enqueue(alert);
		
		instance.UpdateLayers();
		
		return alert;
	}

	/// <summary>
	/// Goes through the name-based ShowView, so the checks may show an error view instead.
	/// </summary>
	public void ShowDefaultView() {
		ShowView<BaseDallenexView>(defaultPanel);
	}
	
	
	/// <summary>
	/// The previous view is closed first, which slides it out. The new view slides in from 3 units
	/// to the right over 0.5 seconds and becomes the menu's current view. Tracking runs only while
	/// the overlay is open.
	/// </summary>
	public T ShowView<T>(T view) where T : MonoBehaviour, IDallenexOverlayView {
		CloseCurrentView();
		
		view.transform.parent = container.transform;
		view.transform.localPosition = new Vector3(0.06f, 0f, 0f);
		view.transform.localScale = new Vector3(1f, 1f, 1f);

		currentView = view;
		DMoveTween moveTween = currentView.GetParent().AddComponent<DMoveTween>();
		moveTween.easing = DTween.Easing.EASEOUTSINE;
		moveTween.duration = 0.5f;
		moveTween.moveFromRelative(new Vector3(3f, 0f, 0f));
		
		currentView.Opened();
		UpdateLayers();

		menu.SetCurrent(view);

		if (_isOpen) {
			RawplotItem rplot_item = new RawplotItem ();
			if (GameSettingsDefinitionTrackingExtension.GetRawplotItem(GameSettings.instance.definition, ref rplot_item, TRACKING_VIEW_PANEL)) {
				rplot_item.stringParamOne = currentView.GetType().Name;

				Rawplot.Track(rplot_item);
			}
		}

		return view;
	}

	/// <summary>
	/// The checks run in order: the server's major version is newer, the extension is disabled (its
	/// reason is shown), the client is offline. The first one that fails loads the error view by
	/// its own name, which skips these checks, and returns true.
	/// </summary>
	public bool CheckErrorView() {
		string reason;
		if (client.serverApiVersion.major > client.clientApiVersion.major) {
			ShowView<DallenexOverlayErrorView>().SetError("Version out of date.\nPlease download the latest version.");
			
			return true;
		} else if (!extension.IsEnabled (out reason)) {
			ShowView<DallenexOverlayErrorView>().SetError(reason);

			return true;
		} else if (!client.isOnline) {
			ShowView<DallenexOverlayErrorView>().SetError("No Connection");
			
			return true;
		}
		
		return false;
	}
	
	public T ShowView<T>( string name ) where T : MonoBehaviour, IDallenexOverlayView {
		// Error views loaded by their own name skip the checks. Without this, CheckErrorView would
		// recurse through ShowView<DallenexOverlayErrorView>(). Any other view returns null when a
		// check fails, so callers must handle null.
		if(typeof(T) != typeof(DallenexOverlayErrorView) || name != "DallenexOverlayErrorView") {
			if(CheckErrorView()) {
				return null;
			}
		}

		// The resource's root component must be a T. Otherwise the cast yields null, and that null
		// is passed to ShowView(view).
		return ShowView<T>(( Instantiate(Resources.Load( name )) as GameObject ).GetComponent<BaseDallenexView>() as T);
	}
	
	public T ShowView<T>() where T : MonoBehaviour, IDallenexOverlayView {
		return ShowView<T>(false);
	}
	
	/// <summary>
	/// The current view is reused only when it is already a T and the client is online. Otherwise a
	/// fresh copy is loaded from the resource named after the type, and that load runs the checks.
	/// </summary>
	public T ShowView<T>(bool forceReload) where T : MonoBehaviour, IDallenexOverlayView {
		if(!forceReload && currentView != null && currentView.GetType() == typeof(T) && client.isOnline) {
			return currentView as T;
		} else {
			return ShowView<T>(typeof(T).Name);
		}
	}

	public DallenexAPI.IDallenexOverlayView GetCurrentView() {
		return currentView;
	}
	
	/// <summary>
	/// currentView is cleared at once, but the view's Closed runs only after its 0.5-second linear
	/// slide.
	/// </summary>
	private void CloseCurrentView() {
		if(currentView == null) return;
		
		DMoveTween moveTween = currentView.GetParent().AddComponent<DMoveTween>();
		moveTween.easing = DTween.Easing.LINEAR;
		moveTween.moveToRelative(new Vector3(3f, 0f, 0f));
		moveTween.duration = 0.5f;
		// A local copy is captured because currentView is cleared below and may be replaced before
		// the tween completes.
		var passView = currentView;
		moveTween.onComplete += () => { 
			passView.Closed(); 
		};
		
		currentView = null;
	}
}
