/*
 * Wraps a standard WinForms ToolTip and adds a "ToolTip" property to each control it accepts in
 * the designer. Every appearance and timing property is passed straight through to the inner
 * tooltip, and its Draw and Popup events are raised again with this component as sender. A
 * disabled control gets no tip of its own here, so SetToolTip and the EnabledChanged handler place
 * a see-through sibling overlay over it. The overlay carries the same caption, so the tip still
 * appears while the pointer is over the disabled control. The overlays are kept in a dictionary
 * keyed by the hooked control. They are created and removed whenever the control's caption or
 * Enabled state changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms;

namespace ECommunication.UI
{
	/// <summary>
	/// ProvideProperty pairs with GetToolTip and SetToolTip, so the designer shows a ToolTip entry
	/// on every control that CanExtend accepts.
	/// </summary>
	[ProvideProperty("ToolTip", typeof(Control))]
	[ToolboxItemFilter("System.Windows.Forms")]
	[Description("Displays information when the user moves the pointer over an associated control.")]
	[DefaultEvent("Popup")]
	internal class AdvancedToolTip : Component, IExtenderProvider
	{
		/// <summary>
		/// Holds every caption and display setting. It is created in the constructor and disposed
		/// only on the managed Dispose path.
		/// </summary>
		private ToolTip _internalToolTip;
		/// <summary>
		/// True while the delays are driven by AutomaticDelay, false once any individual delay has
		/// been set directly. It decides which delay properties the designer writes out.
		/// </summary>
		private bool _autoDelay = true;

		//---------------------------------------------------------------------

		public AdvancedToolTip()
		{
			// The inner tooltip's events are wired once here and re-raised by OnDraw and OnPopup,
			// so subscribers see this component as the sender.
			_internalToolTip = new ToolTip();
			_internalToolTip.Draw += InternalToolTip_Draw;
			_internalToolTip.Popup += InternalToolTip_Popup;
		}

		//---------------------------------------------------------------------

		public AdvancedToolTip(IContainer container) : this()
		{
			// A null container is allowed. The caller then owns disposal.
			if (container != null)
				container.Add(this);
		}

		//---------------------------------------------------------------------

		protected override void Dispose(bool disposing)
		{
			// The inner tooltip is disposed only when disposing is true. The finalizer path passes
			// false and leaves it alone.
			if (disposing)
				_internalToolTip.Dispose();

			base.Dispose(disposing);
		}

		//---------------------------------------------------------------------

		~AdvancedToolTip()
		{
			// Runs only the base cleanup, because Dispose(false) skips the inner tooltip.
			Dispose(false);
		}

		//---------------------------------------------------------------------

		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Controls whether the system or the user paints items/sub items.")]
		public bool OwnerDraw
		{
			get { return _internalToolTip.OwnerDraw; }
			// Setting OwnerDraw demands UI permission for all windows. Reading it does not.
			[UIPermission(SecurityAction.Demand, Window = UIPermissionWindow.AllWindows)]
			set { _internalToolTip.OwnerDraw = value; }
		}

		//---------------------------------------------------------------------

		[Bindable(true)]
		[Category("Data")]
		[Description("User-defined data associated with the object.")]
		[DefaultValue(null)]
		[Localizable(false)]
		[TypeConverter(typeof(StringConverter))]
		public object Tag
		{
			get { return _internalToolTip.Tag; }
			set { _internalToolTip.Tag = value; }
		}

		//---------------------------------------------------------------------

		[DefaultValue(true)]
		[Description("Determines if the ToolTip is active. A tip will only appear if the ToolTip has been activated.")]
		public bool Active
		{
			get { return _internalToolTip.Active; }
			set { _internalToolTip.Active = value; }
		}

		//---------------------------------------------------------------------

		[DefaultValue(500)]
		[Description("Sets the values of AutoPopDelay, InitialDelay, and ReshowDelay to the appropriate values.")]
		[RefreshProperties(RefreshProperties.All)]
		public int AutomaticDelay
		{
			get { return _internalToolTip.AutomaticDelay; }
			// On the inner ToolTip this setter also derives the other three delays, hence
			// RefreshProperties.All. For 500 that gives InitialDelay 500, AutoPopDelay 5000 and
			// ReshowDelay 100. Setting it after any individual delay overwrites those values.
			set
			{
				_internalToolTip.AutomaticDelay = value;
				_autoDelay = true; // Indicate that we should delay serializing
			}
		}

		//---------------------------------------------------------------------

		private bool ShouldSerializeAutomaticDelay()
		{
			// AutomaticDelay is written only in auto mode and only when it differs from 500. With
			// value 800 and no individual delay set afterwards, only AutomaticDelay is serialized.
			return _autoDelay && AutomaticDelay != 500;
		}

		//---------------------------------------------------------------------

		[Description("Determines the length of time the pointer must remain stationary within a ToolTip region before the ToolTip window appears.")]
		[RefreshProperties(RefreshProperties.All)]
		public int InitialDelay
		{
			get { return _internalToolTip.InitialDelay; }
			set
			{
				_internalToolTip.InitialDelay = value;
				_autoDelay = false; // Indicate that we should serialize
			}
		}

		//---------------------------------------------------------------------

		private bool ShouldSerializeInitialDelay()
		{
			// The three individual delays are serialized together exactly when auto mode is off,
			// that is, when one of them was set after the last AutomaticDelay assignment.
			return !_autoDelay;
		}

		//---------------------------------------------------------------------

		[Description("Determines the length of time the ToolTip window remains visible if the pointer is stationary inside a ToolTip region.")]
		[RefreshProperties(RefreshProperties.All)]
		public int AutoPopDelay
		{
			get { return _internalToolTip.AutoPopDelay; }
			set
			{
				_internalToolTip.AutoPopDelay = value;
				_autoDelay = false; // Indicate that we should serialize
			}
		}

        //---------------------------------------------------------------------

        private bool ShouldSerializeAutoPopDelay()
		{
			return !_autoDelay;
		}

		//---------------------------------------------------------------------

		[Description("Determines the length of time it takes for subsequent ToolTip windows to appear as the pointer moves from one ToolTip region to another.")]
		[RefreshProperties(RefreshProperties.All)]
		public int ReshowDelay
		{
			get { return _internalToolTip.ReshowDelay; }
			set
			{
				_internalToolTip.ReshowDelay = value;
				_autoDelay = false; // Indicate that we should serialize
			}
		}

		//---------------------------------------------------------------------

		private bool ShouldSerializeReshowDelay()
		{
			return !_autoDelay;
		}

		//---------------------------------------------------------------------

		[Description("The background color of the ToolTip control.")]
		[DefaultValue(typeof(Color), "Info")]
		public Color BackColor
		{
			get { return _internalToolTip.BackColor; }
			set { _internalToolTip.BackColor = value; }
		}

		//---------------------------------------------------------------------

		[Description("The foreground color of the ToolTip control.")]
		[DefaultValue(typeof(Color), "InfoText")]
		public Color ForeColor
		{
			get { return _internalToolTip.ForeColor; }
			set { _internalToolTip.ForeColor = value; }
		}

		//---------------------------------------------------------------------

		[Description("Indicates whether the ToolTip will take on a balloon form.")]
		[DefaultValue(false)]
		public bool IsBalloon
		{
			get { return _internalToolTip.IsBalloon; }
			set { _internalToolTip.IsBalloon = value; }
		}

		//---------------------------------------------------------------------

		[Description("Determines if the tool tip will be displayed always, even if the parent window is not active.")]
		[DefaultValue(false)]
		public bool ShowAlways
		{
			get { return _internalToolTip.ShowAlways; }
			set { _internalToolTip.ShowAlways = value; }
		}

		//---------------------------------------------------------------------

		[Browsable(true)]
		[DefaultValue(false)]
		[Description("When set to true, any ampersands (&) in the Text property are not displayed.")]
		public bool StripAmpersands
		{
			get { return _internalToolTip.StripAmpersands; }
			set { _internalToolTip.StripAmpersands = value; }
		}

		//---------------------------------------------------------------------

		[DefaultValue(ToolTipIcon.None)]
		[Description("Determines the icon that is shown on the ToolTip.")]
		public ToolTipIcon ToolTipIcon
		{
			get { return _internalToolTip.ToolTipIcon; }
			set { _internalToolTip.ToolTipIcon = value; }
		}

		//---------------------------------------------------------------------

		[Description("Determines the title of the ToolTip.")]
		[DefaultValue("")]
		public string ToolTipTitle
		{
			get { return _internalToolTip.ToolTipTitle; }
			set { _internalToolTip.ToolTipTitle = value; }
		}

        //---------------------------------------------------------------------

        [Description("When set to true, animations are used when the ToolTip is shown or hidden.")]
        [Browsable(true)]
		[DefaultValue(true)]
		public bool UseAnimation
		{
			get { return _internalToolTip.UseAnimation; }
			set { _internalToolTip.UseAnimation = value; }
		}

		//---------------------------------------------------------------------

		[Description("When set to true, a fade effect is used when ToolTips are shown or hidden.")]
		[Browsable(true)]
		[DefaultValue(true)]
		public bool UseFading
		{
			get { return _internalToolTip.UseFading; }
			set { _internalToolTip.UseFading = value; }
		}

		//---------------------------------------------------------------------

		private void InternalToolTip_Draw(object sender, DrawToolTipEventArgs e)
		{
			// Forwards the owner-draw request from the inner tooltip to this component's Draw
			// subscribers.
			OnDraw(e);
		}

        //---------------------------------------------------------------------

        private void InternalToolTip_Popup(object sender, PopupEventArgs e)
		{
			// Forwards the about-to-show notification to this component's Popup subscribers.
			OnPopup(e);
		}

        //---------------------------------------------------------------------

        [Description("Occurs in OwnerDraw mode when the ToolTip needs to be drawn.")]
        [Category("Behavior")]
        public event DrawToolTipEventHandler Draw;
        protected virtual void OnDraw(DrawToolTipEventArgs e)
        {
	        // With no subscriber the event is ignored, and nothing is drawn by this component.
	        if (Draw != null)
	        {
		        Draw(this, e);
	        }
        }

        //---------------------------------------------------------------------

        [Description("Occurs whenever a ToolTip is about to be shown.")]
        [Category("Behavior")]
        public event PopupEventHandler Popup;
        protected virtual void OnPopup(PopupEventArgs e)
        {
	        // With no subscriber the popup goes ahead unchanged.
	        if (Popup != null)
	        {
		        Popup(this, e);
	        }
        }

        //---------------------------------------------------------------------

        #region Extender implementation

        public bool CanExtend(object extendee)
		{
			// Forms are excluded even when the inner ToolTip would accept them.
			return _internalToolTip.CanExtend(extendee) && !(extendee is Form);
		}

		//---------------------------------------------------------------------

		[DefaultValue("")]
		[Localizable(true)]
		[Editor(typeof(MultilineStringEditor), typeof(UITypeEditor))]
		[Description("Determines the ToolTip shown when the mouse hovers over the control.")]
		public string GetToolTip(Control control)
		{
			// Reads the caption from the inner tooltip for the control itself, never for its
			// overlay.
			return _internalToolTip.GetToolTip(control);
		}

        //---------------------------------------------------------------------

        public void SetToolTip(Control control, string caption)
		{
			// A null control is rejected before any state changes.
			if (control == null)
				throw new ArgumentNullException("control");

			// A null or empty caption clears everything for the control: the tip, the Enabled hook
			// and any overlay.
			if (string.IsNullOrEmpty(caption))
			{
				_internalToolTip.SetToolTip(control, null);
				// Removing a handler that was never attached does nothing, so clearing a control
				// without a tip is harmless.
				control.EnabledChanged -= Control_EnabledChanged;

				RemoveOverlay(control);
			}
			else
			{
				// This must come before CreateOverlay, which copies the caption from the inner
				// tooltip through GetToolTip.
				_internalToolTip.SetToolTip(control, caption);

				// Tracks later Enabled changes. The check just below covers a control that is
				// already disabled when the caption is set.
				control.EnabledChanged += Control_EnabledChanged;

				// create overlay if needed!
				if (!control.Enabled)
					CreateOverlay(control);
			}
		}

		//---------------------------------------------------------------------

		public void RemoveAll()
		{
			// This drops the tips of controls and overlays alike. The overlays themselves are
			// disposed next.
			_internalToolTip.RemoveAll();

			// The keys are copied first because RemoveOverlay deletes dictionary entries, and
			// changing a Dictionary while enumerating it throws.
			foreach (Control ctrl in new List<Control>(_overlays.Keys))
				RemoveOverlay(ctrl);
		}

		//---------------------------------------------------------------------

		private void Control_EnabledChanged(object sender, EventArgs e)
		{
			// Senders that are not controls are ignored.
			var ctrl = sender as Control;
			if (ctrl != null)
			{
				// Enabling a control removes its overlay. Disabling it creates the overlay, or
				// reuses one and refreshes its caption.
				if (ctrl.Enabled)
					RemoveOverlay(ctrl);
				else
					CreateOverlay(ctrl);
			}
		}

		//---------------------------------------------------------------------

		#region TransparentOverlay

		private class TransparentOverlay : Control
		{
			/// <summary>
			/// The control being covered. It is set to null in Dispose, so a second Dispose skips
			/// the unhooking.
			/// </summary>
			private Control _hookedControl;

			//---------------------------------------------------------------------

			public TransparentOverlay(Control control)
			{
				// make sure we look transparent
				SetStyle(ControlStyles.Opaque, true);
				// Applies the Opaque style, so the overlay paints no background and the hooked
				// control stays visible through it.
				UpdateStyles();

				// we don't need focus
				TabStop = false;

				// Stored before the event hooks and the initial sync below, because both read it.
				_hookedControl = control;

				// react to resize
				_hookedControl.Resize += HookedControl_Resize;
				// When the hooked control moves to another parent, the overlay follows it into
				// that parent's Controls.
				_hookedControl.ParentChanged += HookedControl_ParentChanged;

				// update bounds
				HookedControl_Resize(_hookedControl, EventArgs.Empty);
				// The first sync copies the bounds now. If the control has no parent yet, the
				// overlay joins one only when ParentChanged fires later.
				HookedControl_ParentChanged(_hookedControl, EventArgs.Empty);
			}

			//---------------------------------------------------------------------

			protected override CreateParams CreateParams
			{
				get
				{
					CreateParams p = base.CreateParams;
					// Together with the Opaque style this keeps sibling content painted beneath
					// the overlay.
					p.ExStyle |= 0x20; // WS_EX_TRANSPARENT
					return p;
				}
			}

			//---------------------------------------------------------------------

			private void HookedControl_Resize(object sender, EventArgs e)
			{
				// Both controls are siblings under the same parent, so copying Bounds aligns them
				// exactly.
				Bounds = _hookedControl.Bounds;
			}

			//---------------------------------------------------------------------

			private void HookedControl_ParentChanged(object sender, EventArgs e)
			{
				if (_hookedControl.Parent != null)
				{
					// Adding to the new parent's collection also takes the overlay out of its
					// previous parent.
					_hookedControl.Parent.Controls.Add(this);
					// Moves the overlay above the hooked control so it receives the pointer.
					BringToFront();
				}
			}

			//---------------------------------------------------------------------

			protected override void Dispose(bool disposing)
			{
				// The guard makes repeated disposal a no-op apart from the base call.
				if (_hookedControl != null)
				{
					_hookedControl.Resize -= HookedControl_Resize;
					_hookedControl.ParentChanged -= HookedControl_ParentChanged;

					// Detaches the overlay from the parent so no disposed control stays in its
					// collection.
					if (_hookedControl.Parent != null && _hookedControl.Parent.Controls != null)
						_hookedControl.Parent.Controls.Remove(this);

					_hookedControl = null;
				}

				// Base disposal runs on every call, including the finalizer path.
				base.Dispose(disposing);
			}
		}

		#endregion

		//---------------------------------------------------------------------

		private Dictionary<Control, TransparentOverlay> _overlays = new Dictionary<Control, TransparentOverlay>();

		/// <summary>
		/// Only one overlay exists per control. A repeat call reuses it and only refreshes the
		/// caption.
		/// </summary>
		private void CreateOverlay(Control control)
		{
			TransparentOverlay overlay;
			if (!_overlays.TryGetValue(control, out overlay))
			{
				overlay = new TransparentOverlay(control);
				_overlays[control] = overlay;
			}

			// The overlay gets the control's current caption, so hovering over the covered area
			// shows the same tip.
			_internalToolTip.SetToolTip(overlay, GetToolTip(control));
		}

		//---------------------------------------------------------------------

		private void RemoveOverlay(Control control)
		{
			TransparentOverlay overlay;
			// A control without an overlay is left unchanged.
			if (_overlays.TryGetValue(control, out overlay))
			{
				// The overlay's tip is cleared before disposal, so the inner tooltip no longer
				// refers to it.
				_internalToolTip.SetToolTip(overlay, null);
				_overlays.Remove(control);
				// Disposing the overlay unhooks its events and removes it from the parent.
				overlay.Dispose();
			}
		}

		#endregion
	}
}
