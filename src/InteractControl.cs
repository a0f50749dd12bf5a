using System;
using System.Drawing;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;
using static Zalnovel.SettingsManager;


namespace Zalnovel
{
    /// <summary>
    /// Drives the targeting info panel and the two-page QuickOptions menu; Update reads input
    /// first, then ShowConditions, then UpdateMenus, so menu drawing always sees this frame's
    /// flags.
    /// </summary>
    public class InteractControl : QuickUpdater
    {
        /*The checks we run the UI display by.  Tried to do this as minimal as possible.*/
        private bool _holdingE;
        private bool _enabled;
        public bool _pageTwoShow;
        private Raycaster ray = Core.Raycaster;
        private SpawnPool sp = Core.Sp;
        private string[] _actions = new string[30];
        private string[] _dips = new string[30];
        private string[] _thirds = new string[30];
        /* This list is what is populated on the first QuickOptions page.*/
        public string[] _generics = { "", "ACTIONS", "DIPLOMACY", "MISC" };
        /* Variables/flags that handle switching between the sections of the QuickOptions (Action/Diplomacy/3rd) as well as what is set to be drawn when we hit a valid target.  */
        private RadialSwitch _radSwitch;
        /// <summary>
        /// Fallback flavor used whenever nothing with its own flavor is targeted;
        /// OverrideFlavorName writes into whichever component _flavor points at.
        /// </summary>
        private FlavorComponent _defaultFlavor = new FlavorComponent("UNKNOWN", "", RGB.Default, "Press 'Z' to speak.");
        public string CurrentHudString { get { return _flavor.FirstName; } }
        private FlavorComponent _flavor;
        /* These handle the flashing effect when scolling through the QuickOptions. */
        private int _fadein;
        private int _speed = 35;
        /* This variable handles the scrolling of the current selected option when in the scroll menu of the QuickOptions. */
        private int _choiceTick;
        private int _choiceTickLength = 4;
        public int ChoiceTickLength { get => _choiceTickLength; set => _choiceTickLength = value; }
        private RadialMenu _pageTwo;
        private RadialMenu _radial;
        /// <summary>
        /// With this expression the menu starts at 40% of the screen width and 40% of the height
        /// plus 200 pixels; RegisterHold moves it beside the left panel.
        /// </summary>
        private Point _radialPoint = new Point(UI.WIDTH / 2 - UI.WIDTH / 10, UI.HEIGHT / 2 - UI.HEIGHT / 10 + 200);
        private bool _showRadial;
        private EntityBase _cached;

        /*These handle the boxes that displays Entity/NPC information.  _leftPanel is the Entity base box which shows up when you target something.*/
        private InteractDisplayView _leftPanel;
        private FlavorComponent _empty = new FlavorComponent("", "", RGB.Default, "");
        /// <summary>
        /// The page-two menu starts flush against the right edge of the first menu; UpdateMenus
        /// re-places it with a 5 pixel gap every frame.
        /// </summary>
        public InteractControl()
        {
            _leftPanel = new InteractDisplayView();
            _radial = new RadialMenu(_radialPoint, false);
            _pageTwo = new RadialMenu(new Point(_radialPoint.X + _radial.Container.Size.Width, _radialPoint.Y), true);
        }
        public bool ChoosingOrPageTwo
        {
            get
            {
                if (_pageTwoShow == true || _holdingE == true) return true;
                return false;
            }
        }
        public bool HasCachedEntity { get { if (_cached != null) return true; return false; } }
        public bool IsOnPageTwo { get => _pageTwoShow; }
        public EntityBase CachedEntityBase => _cached;
        /// <summary>
        /// While the menu is open the flavor is frozen, so aiming elsewhere does not change the
        /// panel mid-choice.
        /// </summary>
        public void SetFlavor(EntityBase ent)
        {
            if (_pageTwoShow || _holdingE) return;
            if (ent != null) { _flavor = ent.Flavor; return; }
            if (Core.Raycaster.HitEntityBase == null)
            {
                if (Core.Raycaster.HitProp != null)
                {
                    _flavor = _empty;
                    // The flavor is set before the rename because OverrideFlavorName writes to the
                    // current _flavor; the prop gets _empty so the shared default keeps UNKNOWN.
                    if (Core.Raycaster.HitProp != null) OverrideFlavorName(PropData.HashToName(Core.Raycaster.HitProp.Model.Hash));
                    return;
                }
                if (Core.Raycaster.HitPed != null || Core.Raycaster.HitVehicle != null)
                {
                    // Peds and vehicles without an EntityBase show the generic name instead of
                    // whatever the last override left.
                    _flavor = _defaultFlavor; OverrideFlavorName("UNKNOWN"); return;
                }
            }
        }

        public bool Choosing => _holdingE;

        public void TogglePageState()
        {
            _pageTwoShow = !_pageTwoShow;
            // Opening page two captures the current target so commands still reach it after the
            // aim moves off.
            if (_pageTwoShow == true) { _choiceTick = 0; _cached = ray.HitEntityBase; _holdingE = true; }
        }
        public void OverrideFlavorName(string newFlavorName) => _flavor.FirstName = newFlavorName;
        protected override void Update(int tick)
        {
            /* Control interaction region.  These control states are used to indicate what we want to do and handle how we display the UI */
            if (Core.InputSource == InputSource.Controller)
            {
                //Press key to activate QuickOptions.
                if (_pageTwoShow == false && Function.Call<Boolean>(Hash.IS_CONTROL_JUST_PRESSED, 2, 29))
                {
                    RegisterHold();
                }
                // On release, page two clears the hold before confirming so the next frame stops
                // treating the menu as being scrolled.
                if (Function.Call<Boolean>(Hash.IS_CONTROL_JUST_RELEASED, 2, 18))
                {
                    if (_pageTwoShow == true)
                    {
                        _holdingE = false;
                    }
                    UponConfirm();
                }
                if (_holdingE) //Scroll through options
                {
                    if (Function.Call<Boolean>(Hash.IS_CONTROL_JUST_PRESSED, 2, 74)) ChoiceChange(true);
                    Game.DisableControl(2, GTA.Control.Phone);
                    Game.DisableControl(2, GTA.Control.CharacterWheel);
                    Game.DisableControl(2, GTA.Control.Phone);
                    // Cancelling clears every menu flag and the cached target together; leaving
                    // any one set would keep part of the menu on screen.
                    if (Function.Call<Boolean>(Hash.IS_CONTROL_JUST_RELEASED, 2, 45)) //Cancel out of the QuickOptions.
                    {
                        _holdingE = false;
                        _pageTwoShow = false;
                        _showRadial = false;
                        _cached = null;
                    }
                }
            }
            ShowConditions();
            UpdateMenus();
            //Make sure we are not still drawing when we don't have a target.
            if (ray.HitPersonBase == null && ray.HitVehicleBase == null) _showRadial = false;
        }
        /*This method is used to set the conditions for when we want to draw the UI*/
        private void ShowConditions()
        {
            // The panel shows for any hit, but only while no conversation, VATS or Pipboy is
            // active.
            if ((ray.HitPed != null || ray.HitVehicle != null || ray.HitProp != null) && !Core.Dialogue.InConversation && !Core.VATS.Active && !Core.Pipboy.Visible) _enabled = true;
            else if (!_holdingE)
            {
                if (!_pageTwoShow)
                {
                    _enabled = false;
                    // When nothing is targeted and no menu is open the panel resets to the unknown
                    // flavor.
                    _flavor = _defaultFlavor;
                }
                else 
                {
                    // While page two stays open without a target, the cached entity keeps the
                    // panel showing its data.
                    if (_cached != null)
                        _flavor = _cached.Flavor;
                    else
                        _flavor = _defaultFlavor;
                }
            }
            else if (_cached != null)
            {
                _flavor = _cached.Flavor;
            }
            else _flavor = _defaultFlavor;
            if (_enabled) //left panel shows up here.
            {
                // The cache follows the aim only while no menu is open, so an open menu keeps
                // acting on the entity it was opened for.
                if (!_holdingE && ray.HitEntityBase != null && _pageTwoShow == false)
                {
                    _cached = ray.HitEntityBase;
                    _flavor = _cached.Flavor;
                }

            }
            HandleFade();
        }
        /*This method handles drawing the UI panels that show up when we hit a valid interaction target.  There are 2 panels, the Person info panel and the RadialMenu.*/
        private void UpdateMenus()
        {
            if (_enabled)
            {
                bool leftPanelChoose;
                // The panel's third argument is true only while the menu is not being held.
                if (_holdingE == true) leftPanelChoose = false; else leftPanelChoose = true;
                _leftPanel.Update(_flavor, _fadein, leftPanelChoose);
                _leftPanel.Container.Draw();
            }
            if (_pageTwoShow == false)
            {
                if (_holdingE == false)
                {
                    // The first page draws only for vehicles and persons; props get the info panel
                    // but no menu, and the choice resets.
                    if (_showRadial && ray.HitEntityBase != null && (ray.HitEntityBase is FOVehicle || ray.HitEntityBase is FOPersonBase))
                    {
                        _radial.Update(true, _choiceTick, _cached, _generics, _radSwitch); _radial.Container.Draw();
                    }
                    else _choiceTick = 0;
                }
                else
                {
                    if (ray.HitEntityBase != null) _cached = ray.HitEntityBase;
                    _radial.Update(true, _choiceTick, ray.HitEntityBase, _generics, _radSwitch);
                    _radial.Container.Draw();
                }
            }
            else
            {
                // The first page stays visible behind page two.
                _radial.Container.Draw();
                if (ray.HitEntityBase != null && (ray.HitEntityBase is FOVehicle || ray.HitEntityBase is FOPersonBase))
                {
                    _pageTwo.Update(false, _choiceTick, ray.HitEntityBase, _generics, _radSwitch);
                }
                else if (_cached != null && ray.HitEntityBase == null)
                {
                    _pageTwo.Update(false, _choiceTick, _cached, _generics, _radSwitch);
                }
                else _showRadial = false;
                _pageTwo.Container.Position = new Point(_radial.Container.Position.X + (_radial.Container.Size.Width + 5), _radial.Container.Position.Y);
                _pageTwo.Container.Draw();
            }
        }
        /*This method handles what we do when the 'Enter' key is pressed.  We call the ChoiceActions() which controls what the Enter key will do.  hitting Enter is not the only thing that calls ChoiceActions()*/
        private void UponConfirm()
        {
            // Both branches run the chosen action first; page two then also closes and drops the
            // cached target.
            if (_pageTwoShow == false)
            {
                ChoiceActions();
                _showRadial = false;
            }
            else
            {
                ChoiceActions();
                _pageTwoShow = false;
                _showRadial = false;
                _cached = null;
            }
        }
        /*Controller fade effect*/
        private void HandleFade()
        {
            // Each frame adds 35, so the flash reaches its cap of 200 after six frames: 35 × 5 =
            // 175, then 200.
            if (_fadein + _speed > 200)
            {
                _fadein = 200;
            }
            else _fadein += _speed;
        }
        /*This method handles our Radial Menus, and how we change the current selection we have scrolled to.*/
        private void ChoiceChange(bool add)
        {
            // Forward scrolling wraps from ChoiceTickLength - 1 back to 0; with 4 entries it runs
            // 0, 1, 2, 3, 0.
            if (add) { if (_choiceTick < ChoiceTickLength - 1) _choiceTick++; else _choiceTick = 0; }
            else { if (_choiceTick == 0) _choiceTick = ChoiceTickLength; else _choiceTick--; }
        }
        /*Radial menus*/
        private void SwitchRad(RadialSwitch to)
        {
            // Old entries are hidden first because a shorter list only overwrites its own slots.
            _pageTwo.CleanList();
            _radSwitch = to;
            switch (to)
            {
                case RadialSwitch.None: _pageTwoShow = false; _showRadial = false; return;
                // These cases read from _cached, so it must be set before switching to a list.
                case RadialSwitch.Actions: _pageTwo.BuildList(false, _cached.ActionStrings); break;
                case RadialSwitch.Diplomacy: _pageTwo.BuildList(false, _cached.DipStrings); break;
                case RadialSwitch.Third: _pageTwo.BuildList(false, _cached.ThirdStrings); break;
            }
            _pageTwoShow = true;
            // Every caller in this class resets _choiceTick to 0 right after this.
            _choiceTick = 1;
        }
        /*This is the method used when we have selected one of the QuickOptions actions.  It involves switching between pages, as well as the actions themselves.*/
        private void ChoiceActions()
        {
            //scrolling through options, so switching radial pages
            if (_pageTwoShow == false)
            {
                // The first-page slots are 0 for the blank entry and 1, 2 and 3 for Actions,
                // Diplomacy and Misc, matching _generics.
                switch (_choiceTick)
                {
                    // The blank first entry closes the menu and goes back to four first-page
                    // entries.
                    case 0: SwitchRad(RadialSwitch.None); _choiceTick = 0; if (_cached != null) ChoiceTickLength = 4; break;
                    case 1: if (_cached != null) { SwitchRad(RadialSwitch.Actions); _choiceTick = 0; ChoiceTickLength = _cached.ActionStrings.Length; } break;
                    case 2: if (_cached != null) { SwitchRad(RadialSwitch.Diplomacy); _choiceTick = 0; ChoiceTickLength = _cached.DipStrings.Length; } break;
                    case 3: if (_cached != null) { SwitchRad(RadialSwitch.Third); _choiceTick = 0; ChoiceTickLength = _cached.ThirdStrings.Length; } break;
                }
            }
            else
            {
                // The cached target takes priority so the command reaches the entity the menu was
                // opened for.
                if (_cached != null) _cached.ReceiveCommand(_radSwitch, _choiceTick);
                else if (ray.HitEntityBase != null) { ray.HitEntityBase.ReceiveCommand(_radSwitch, _choiceTick); }
                _choiceTick = 0;
                // After a command the scroll range goes back to the four first-page entries.
                ChoiceTickLength = 4;
            }
        }
        public void OnKeyDown(KeyEventArgs e)
        {
            // Opening is blocked during conversations, VATS and while page two is open.
            if (_pageTwoShow == false && !Core.Dialogue.InConversation && !Core.VATS.Active && e.KeyCode == SettingsManager.QuickOptShow)
            {
                RegisterHold();
            }
        }
        private void RegisterHold()
        {
            // The first page always has four entries, so the scroll range is reset before the page
            // is rebuilt.
            ChoiceTickLength = 4;
            _radialPoint = new Point(_leftPanel.Container.Position.X + _leftPanel.Container.Size.Width + 5, _leftPanel.Container.Position.Y);
            _radial.BuildList(true, _generics);
            _radial.Container.Position = _radialPoint;
            // The menu opens only on persons and vehicles; for props the list is rebuilt but stays
            // hidden.
            if (ray.HitPersonBase != null || ray.HitVehicleBase != null)
            {
                _cached = ray.HitEntityBase;
                _holdingE = true;
                _showRadial = true;
            }
        }
        public void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == SettingsManager.QuickOptCancel) { _holdingE = false; _pageTwoShow = false; _showRadial = false; _cached = null; }
            // When the show and choose keys are the same, every release of that key confirms on
            // either page.
            if (SettingsManager.QuickOptShow == SettingsManager.QuickOptChoose)
            {

                if (e.KeyCode == SettingsManager.QuickOptShow)
                {
                    UponConfirm();
                }
            }
            else if (e.KeyCode == SettingsManager.QuickOptShow && _pageTwoShow == false)
            {
                UponConfirm();

            }
            else if (e.KeyCode == SettingsManager.QuickOptChoose && _pageTwoShow == true)
            {
                UponConfirm();
            }
            if (e.KeyCode == SettingsManager.QuickOptScroll) ChoiceChange(true);
            // The hold ends last, after the confirm above has run with the hold still set.
            if (e.KeyCode == SettingsManager.QuickOptShow) _holdingE = false;

        }
    }
}
