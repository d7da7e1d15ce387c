/*
 * Shows a borderless modal dialog with a message and up to four buttons, with the same parameters
 * as the standard WinForms message box. The static Show overloads first localize any string ids.
 * They then pad the captions and DialogResult values of the chosen MessageBoxButtons set into four
 * right-aligned slots, resolve the default and optional long button to a DialogResult, and build
 * and show an instance. The instance constructor passes those slots to ArrangeButtons, which
 * writes each action and caption onto the designer buttons by position and hides empty slots. An
 * optional caller control takes the message label's place and disables the non-cancel buttons
 * while it validates; WndProc, DoNCHitTest and ProcessDialogKey handle the top strip, Enter and
 * Escape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using System.ComponentModel;
using System.Windows.Forms;
using SvgIconBuilder.Localization;
using DevExpress.Utils.Drawing.Helpers;
using DevExpress.Utils;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using System.Drawing;

namespace SvgIconBuilder.Components
{
	public partial class MessageBox : XtraForm
	{
		private static class WinAPIHelper
		{
			/// <summary>
			/// Reads a message parameter as a 32-bit value; in a 64-bit process the value is cast
			/// down to its lower 32 bits, because ToInt32 would throw when the pointer value does
			/// not fit in an int.
			/// </summary>
			public static int GetInt(IntPtr ptr)
			{
				// For both x86 and x64 compatibility
				if (IntPtr.Size == 8)
				{
					return (int)ptr.ToInt64();
				}
				else
				{
					return ptr.ToInt32();
				}
			}

			/// <summary>
			/// Point(int) takes the low 16 bits as X and the high 16 bits as Y, each as a signed
			/// short, so coordinates left of or above the primary monitor stay negative.
			/// </summary>
			public static Point GetPoint(IntPtr ptr)
			{
				return new Point(GetInt(ptr));
			}

			/// <summary>
			/// Converts screen coordinates to coordinates relative to the window's outer top-left
			/// corner; for a window at (300, 200), a cursor at (350, 210) becomes (50, 10).
			/// </summary>
			public static Point PointToFormBounds(IntPtr hWnd, Point pt)
			{
				NativeMethods.RECT formBounds = new NativeMethods.RECT();
				NativeMethods.GetWindowRect(hWnd, ref formBounds);
				return new Point(pt.X - formBounds.Left, pt.Y - formBounds.Top);
			}
		}

		public static DialogResult Show(string messageBoxText, bool wrapText = false)
		{
			return Show(messageBoxText, owner: null, buttons: MessageBoxButtons.OK, buttonsText: null, defaultButton: MessageBoxDefaultButton.Button1, control: null, wrapText: wrapText);
		}

		public static DialogResult Show(string messageBoxText, IWin32Window owner, bool wrapText = false)
		{
			return Show(messageBoxText, owner, MessageBoxButtons.OK, null, MessageBoxDefaultButton.Button1, null, wrapText: wrapText);
		}

		/// <summary>
		/// Null entries in buttonsText stay null after localization, so CombineButtonsText keeps
		/// the standard caption at that position; a null message id gives the label a null text.
		/// </summary>
		public static DialogResult Show(StringId? messageBoxText, IWin32Window owner, MessageBoxButtons buttons,
			StringId?[] buttonsText = null, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, Control control = null,
			MessageBoxDefaultButton? longButton = default(MessageBoxDefaultButton?), bool wrapText = false)
		{
			string[] texts = null;

			if (buttonsText != null)
			{
				texts = new string[buttonsText?.Length ?? 0];

				for (var i = 0; i < texts.Length; i++)
				{
					texts[i] = buttonsText[i].HasValue ? Localizer.GetString(buttonsText[i].Value) : null;
				}
			}

			var text = messageBoxText.HasValue ? Localizer.GetString(messageBoxText.Value) : null;

			return Show(text, owner, buttons, texts, defaultButton, control, longButton, wrapText: wrapText);
		}

		/// <summary>
		/// Captions, actions, default and long button are all resolved against the same
		/// MessageBoxButtons set, so their positions stay in step.
		/// </summary>
		public static DialogResult Show(string messageBoxText, IWin32Window owner, MessageBoxButtons buttons,
			string[] buttonsText = null, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, Control control = null,
			MessageBoxDefaultButton? longButton = default(MessageBoxDefaultButton?), bool wrapText = false)
		{
			buttonsText = CombineButtonsText(buttons, buttonsText);
			var actions = MapActionsTo(buttons);
			var defaultAction = GetButtonAction(defaultButton, buttons);
			DialogResult? longButtonAction = longButton.HasValue ? GetButtonAction(longButton.Value, buttons) : default(DialogResult?);

			// The form is disposed after ShowDialog returns, because closing a modal form only
			// hides it.
			using (var messageBox = new MessageBox(messageBoxText, actions, buttonsText, defaultAction, control, longButtonAction, wrapText))
			{
				return messageBox.ShowDialog(owner);
			}
		}

		/// <summary>
		/// Overlays non-null custom captions on the standard ones position by position, ignoring
		/// extra custom entries, then right-aligns the result into four slots. For YesNo with
		/// custom {null, "SKIP"}, the captions become {yes text, "SKIP"} and the result is {null,
		/// null, yes text, "SKIP"}.
		/// </summary>
		private static string[] CombineButtonsText(MessageBoxButtons buttons, string[] customText)
		{
			var standartText = GetButtonsStandartText(buttons);
			var buttonsText = new string[standartText.Length];
			standartText.CopyTo(buttonsText, 0);

			if (customText != null)
			{
				for (var i = 0; i < buttonsText.Length; i++)
				{
					if (i < customText.Length && customText[i] != null)
					{
						buttonsText[i] = customText[i];
					}
				}
			}

			// A stack built from the array pops the last element first, so filling from index 3
			// downward keeps the order and leaves the leading slots null.
			var buttonTextStack = new Stack<string>(buttonsText);
			var result = new string[4];

			for (var i = result.Length - 1; i >= 0; i--)
			{
				result[i] = buttonTextStack.Any() ? buttonTextStack.Pop() : null;
			}

			return result;
		}

		/// <summary>
		/// Pads the actions the same way, with None in the unused leading slots; YesNoCancel gives
		/// {None, Yes, No, Cancel}, which matches CombineButtonsText slot for slot.
		/// </summary>
		private static DialogResult[] MapActionsTo(MessageBoxButtons buttons)
		{
			var buttonActions = new Stack<DialogResult>(GetButtonsActions(buttons));
			var result = new DialogResult[4];

			for (var i = result.Length - 1; i >= 0; i--)
			{
				result[i] = buttonActions.Any() ? buttonActions.Pop() : DialogResult.None;
			}

			return result;
		}

		private static DialogResult[] GetButtonsActions(MessageBoxButtons buttons)
		{
			switch (buttons)
			{
				// Any value not listed falls back to a single OK button, as it does in
				// GetButtonsStandartText.
				case MessageBoxButtons.OK:
				default:
					return new[] { DialogResult.OK };
				case MessageBoxButtons.OKCancel:
					return new[] { DialogResult.OK, DialogResult.Cancel };
				case MessageBoxButtons.AbortRetryIgnore:
					return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
				case MessageBoxButtons.YesNoCancel:
					return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
				case MessageBoxButtons.YesNo:
					return new[] { DialogResult.Yes, DialogResult.No };
				case MessageBoxButtons.RetryCancel:
					return new[] { DialogResult.Retry, DialogResult.Cancel };
			}
		}

		/// <summary>
		/// Enum.GetValues returns the values sorted, so Button1, Button2 and Button3 map to indexes
		/// 0, 1 and 2 of the unpadded action list; for YesNo, Button2 gives No. The chosen button
		/// must exist in the set, so Button3 needs a three-button set.
		/// </summary>
		private static DialogResult GetButtonAction(MessageBoxDefaultButton button, MessageBoxButtons buttons)
		{
			var buttonsList = ((MessageBoxDefaultButton[])Enum.GetValues(typeof(MessageBoxDefaultButton))).ToList();
			var index = buttonsList.IndexOf(button);
			var actions = GetButtonsActions(buttons);

			return actions[index];
		}

		private static string[] GetButtonsStandartText(MessageBoxButtons buttons)
		{
			switch (buttons)
			{
				case MessageBoxButtons.OK:
				default:
					return new[] { Localizer.GetString(StringId.ConfirmationDialogOkButtonText) };
				case MessageBoxButtons.OKCancel:
					return new[] { Localizer.GetString(StringId.ConfirmationDialogOkButtonText), Localizer.GetString(StringId.ConfirmationDialogCancelButtonText) };
				case MessageBoxButtons.AbortRetryIgnore:
					// These captions are fixed strings, while the other sets take theirs from
					// Localizer.
					return new[] { "ABORT", "RETRY", "IGNORE" };
				case MessageBoxButtons.YesNoCancel:
					return new[] { Localizer.GetString(StringId.ConfirmationDialogYesButtonText), Localizer.GetString(StringId.ConfirmationDialogNoButtonText), Localizer.GetString(StringId.ConfirmationDialogCancelButtonText) };
				case MessageBoxButtons.YesNo:
					return new[] { Localizer.GetString(StringId.ConfirmationDialogYesButtonText), Localizer.GetString(StringId.ConfirmationDialogNoButtonText) };
				case MessageBoxButtons.RetryCancel:
					return new[] { "RETRY", Localizer.GetString(StringId.ConfirmationDialogCancelButtonText) };
			}
		}

		private bool shouldShowHideWaitImage;

		/// <summary>
		/// Caller-owned control shown in place of the message label; it is kept so Dispose can
		/// detach it.
		/// </summary>
		private Control control;
		/// <summary>
		/// Result applied when Enter is pressed.
		/// </summary>
		private DialogResult defaultAction;

		public MessageBox()
		{
			InitializeComponent();
			this.ShowInTaskbar = false;
			FormBorderEffect = FormBorderEffect.Shadow;
			this.shouldShowHideWaitImage = SplashScreenManager.Default != null;
		}

		protected override void Dispose(bool disposing)
		{
			// The client control belongs to the caller. Removing it from the layout control before
			// base.Dispose keeps it from being disposed with the form's child controls, and
			// unhooking the handlers stops it from toggling the buttons of a disposed dialog.
			if (control != null)
			{
				this.layoutControl1.Controls.Remove(control);
				control.Validating -= OnControlValidating;
				control.Validated -= OnControlValidated;
			}
			if (disposing && (components != null)) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Expects actions and actionCaptions already padded to the four slots, in the order of the
		/// long, cancel, yes and no items; with no explicit default, the last slot's action is
		/// used.
		/// </summary>
		public MessageBox(string messageBoxText, DialogResult[] actions, string[] actionCaptions, DialogResult? defaultAction = null, Control control = null, DialogResult? longButton = null, bool wrapText = false) : this()
		{
			this.control = control;
			// Overrides the designer's word wrap, so wrapping is off unless wrapText is true.
			contentLabelControl.Appearance.TextOptions.WordWrap = wrapText ? WordWrap.Wrap : WordWrap.NoWrap;
			contentLabelControl.Text = messageBoxText;

			// Slot i of actions goes to item i of this list, so a button's result need not match
			// its item's name: for YesNoCancel, the cancel item carries Yes and the no item
			// carries Cancel.
			var buttonLayoutItems = new List<LayoutControlItem> { longButtonLCI, cancelButtonLCI, yesButtonLCI, noButtonLCI };
			ArrangeButtons(buttonLayoutItems, actions, actionCaptions, defaultAction ?? actions.LastOrDefault(), longButton);

			if (control != null)
			{
				control.Validating += OnControlValidating;
				control.Validated += OnControlValidated;
				AddClientControl(control);
			}
		}

		private void OnControlValidated(object sender, EventArgs e)
		{
			ChangeButtonsEnabledValue(true);
		}

		/// <summary>
		/// Validated is not raised when Validating is cancelled, so while the input fails
		/// validation the non-cancel buttons stay disabled.
		/// </summary>
		private void OnControlValidating(object sender, CancelEventArgs e)
		{
			ChangeButtonsEnabledValue(false);
		}

		private void ChangeButtonsEnabledValue(bool value)
		{
			// Cancel buttons stay enabled so the dialog can still be left while the input is
			// invalid.
			var buttonLCIItems = new[] { longButtonLCI, cancelButtonLCI, yesButtonLCI, noButtonLCI };

			buttonLCIItems.Select(x => x.Control).OfType<BaseButton>()
				.Where(b => b.DialogResult != DialogResult.Cancel).ToList().ForEach(b => b.Enabled = value);
		}

		/// <summary>
		/// Puts the control in a new layout item directly below the message label, hides the label,
		/// and lets the item span all three table columns so the control takes the label's place.
		/// Switching every column to AutoSize stops the percent-width side columns from padding the
		/// control.
		/// </summary>
		private void AddClientControl(Control control)
		{
			control.MinimumSize = labelLCI.MinSize;

			var controlLCI = layoutControl1.AddItem(string.Empty, control);

			var controlRow = new RowDefinition();

			foreach (ColumnDefinition item in layoutControlGroup2.OptionsTableLayoutGroup.ColumnDefinitions)
			{
				item.SizeType = SizeType.AutoSize;
			}

			controlLCI.Move(labelLCI, InsertType.Bottom, MoveType.Outside);
			labelLCI.Visibility = LayoutVisibility.Never;
			controlLCI.TextVisible = false;
			controlRow.SizeType = SizeType.AutoSize;
			controlLCI.OptionsTableLayoutItem.RowIndex = 0;
			controlLCI.OptionsTableLayoutItem.RowSpan = 0;
			controlLCI.OptionsTableLayoutItem.ColumnIndex = 0;
			controlLCI.OptionsTableLayoutItem.ColumnSpan = 3;
		}

		/// <summary>
		/// Alternative setup that works on the designer buttons directly instead of using
		/// ArrangeButtons: a null or empty text keeps the designer caption, and Enter returns the
		/// yes button's result.
		/// </summary>
		public MessageBox(string messageBoxText, string yesButtonText, string noButtonText, string cancelButtonText, bool cancelButtonVisible, bool noButtonVisible) : this()
		{
			contentLabelControl.Text = messageBoxText;

			if (!string.IsNullOrEmpty(yesButtonText))
			{
				yesSimpleButton.Text = yesButtonText;
			}

			if (!string.IsNullOrEmpty(noButtonText))
			{
				noSimpleButton.Text = noButtonText;
			}

			if (!string.IsNullOrEmpty(cancelButtonText))
			{
				cancelSimpleButton.Text = cancelButtonText;
			}

			// ContentVisible hides only the button inside its layout item, so the item keeps its
			// place in the row.
			cancelButtonLCI.ContentVisible = cancelButtonVisible;
			noButtonLCI.ContentVisible = noButtonVisible;
			defaultAction = yesSimpleButton.DialogResult;
		}

		/// <summary>
		/// Positions in buttonLayoutItems and in actions must line up; PrepareLongButton reorders
		/// the list first, so that the long item lands in the slot of the long action.
		/// </summary>
		private void ArrangeButtons(IList<LayoutControlItem> buttonLayoutItems, DialogResult[] actions, string[] actionCaptions, DialogResult defaultAction, DialogResult? longButtonAction)
		{
			this.defaultAction = defaultAction;

			if (longButtonAction.HasValue)
			{
				PrepareLongButton(longButtonAction.Value, actions.ToList(), buttonLayoutItems);
			}

			var buttons = buttonLayoutItems.Select(x => x.Control).OfType<BaseButton>().ToList();

			for (var i = 0; i < actions.Length; i++)
			{
				// An empty slot hides its whole layout item.
				if (actions[i] == DialogResult.None)
				{
					buttonLayoutItems[i].Visibility = LayoutVisibility.Never;
					continue;
				}

				var button = buttonLayoutItems[i].Control as BaseButton;
				// The slot's result and caption overwrite the designer values; clicking a button
				// that has a DialogResult closes the modal form with that result.
				button.DialogResult = actions[i];
				button.Text = actionCaptions[i];
			}
		}

		/// <summary>
		/// Swaps the long item (longButtonLCI, whose button may grow to 120 px) into the position
		/// of the chosen action, both on screen and in the list. For YesNo with Yes as long, the
		/// padded actions {None, None, Yes, No} give index 2, the yes item. After the two moves,
		/// the screen order is yes, cancel, long, no, and the list edits produce the same order.
		/// ArrangeButtons then hides the first two items, puts Yes on the long item and No on the
		/// no item.
		/// </summary>
		private void PrepareLongButton(DialogResult longButtonAction, List<DialogResult> actions, IList<LayoutControlItem> buttonLayoutItems)
		{
			var longButtonActionIndex = actions.IndexOf(longButtonAction);
			var firstItem = buttonLayoutItems[0]; // The item that's currenty in the end of the form, actually not visible but needed to define which item will be on the left side of long button.
			var longButtonItem = buttonLayoutItems[longButtonActionIndex];
			var longButtonRightNeighbor = 
				buttonLayoutItems[1]; // Neighbor item is needed to make items properly move in both directions (if button should be moved to the left and to the right).
			firstItem.Move(longButtonItem, InsertType.Left); 
			longButtonItem.Move(longButtonRightNeighbor, InsertType.Left);
			// The list edits mirror the two moves, so list positions keep matching screen
			// positions.
			buttonLayoutItems.Remove(firstItem);
			buttonLayoutItems.Insert(buttonLayoutItems.IndexOf(longButtonItem), firstItem);
			buttonLayoutItems.Remove(longButtonItem);
			buttonLayoutItems.Insert(0, longButtonItem);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		protected override void WndProc(ref Message m)
		{
			// Messages with code 0x84 go to DoNCHitTest, which answers for the top strip; messages
			// with code 0xA3 are dropped before they reach the base handler.
			if (m.Msg == 0x84)
			{
				if (DoNCHitTest(ref m))
					return;
			}
			if (m.Msg == 0xA3) return;
			base.WndProc(ref m);
		}

		/// <summary>
		/// The form's 20-pixel top padding leaves a strip above the layout control. A point inside
		/// it, in window-relative coordinates from PointToFormBounds, is answered with result 2 and
		/// marked handled; any other point falls through to the default processing.
		/// </summary>
		protected virtual bool DoNCHitTest(ref Message m)
		{
			var pt = WinAPIHelper.PointToFormBounds(Handle, WinAPIHelper.GetPoint(m.LParam));
			var textArea = new Rectangle(0, 0, Width, 20);

			if (textArea.Contains(pt))
			{
				m.Result = (IntPtr)2;
				return true;
			}
			return false;
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			var systemButtons = new[] { noSimpleButton, cancelSimpleButton, yesSimpleButton }.Where(b => b.Visible);

			// Enter closes the dialog with defaultAction whatever the mouse last pointed at; the
			// designer buttons cannot take focus.
			if (keyData == Keys.Enter)
			{
				DialogResult = defaultAction;
				return true;
			}

			if (keyData == Keys.Escape)
			{
				// Takes the first visible button among no, cancel and yes, checked in that field
				// order whatever their captions, whose result is Cancel, Abort or No. If none
				// matches, FirstOrDefault yields None, which leaves the dialog open, and the key
				// still goes on to the base handler.
				DialogResult = systemButtons.Select(b => b.DialogResult).FirstOrDefault(r => r == DialogResult.Cancel || r == DialogResult.Abort || r == DialogResult.No);
			}

			return base.ProcessDialogKey(keyData);
		}
	}
}
