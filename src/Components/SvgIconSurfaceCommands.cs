/*
 * Defines a generic bind/raise helper and a command type that holds display data plus execute and
 * can-execute delegates, in either a plain or a parameterized form. It also builds the icon
 * surface's command registry, keyed by string ids. Create returns a fresh dictionary in which each
 * command's Tag marks it as selection-based or whole-icon. Its predicate gates the command against
 * the surface's selection or items. Execution runs through Command.Execute, which checks Enabled
 * and the predicate before it calls the action. Selection-based actions first resolve shapes to
 * their containers through GetSelectedItems, then delegate to DiagramItemTransformHelper, the
 * surface itself or its IconService.
 */
namespace SvgIconBuilder.Components {
	using DevExpress.Diagram.Core;
	using DevExpress.Utils;
	using DevExpress.Utils.Svg;
	using DevExpress.XtraBars.Ribbon;
	using DevExpress.XtraDiagram;
	using SvgIconBuilder.Localization;
	using SvgIconBuilder.Properties;
	using SvgIconBuilder.Utils;
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Resources;
	using System.Windows.Forms;

	/// <summary>
	/// Pairs a bind step with a raise step. Bind hands the binding delegate a Raise callback to
	/// wire into the source, so each later raise re-checks CanRaise. Each constructor fills only
	/// its own delegate set, and the other set stays null.
	/// </summary>
	public class Trigger<S, T> {
		protected readonly Action<S, T, Action<S, T>> Binding;
		protected readonly Action<S, T, Action<S, T, object>> BindingWithParameter;
		protected readonly Action<S, T> RaiseAction;
		protected readonly Action<S, T, object> RaiseActionWithParameter;
		protected readonly Func<S, T, bool> CanBindPredicate;
		protected readonly Func<S, T, bool> CanRaisePredicate;
		protected readonly Func<S, T, object, bool> CanRaisePredicateWithParameter;

		/// <summary>
		/// Plain form: BindingWithParameter, RaiseActionWithParameter and
		/// CanRaisePredicateWithParameter stay null. Both predicates are optional.
		/// </summary>
		public Trigger(Action<S, T, Action<S, T>> binding, Action<S, T> raiseAction, Func<S, T, bool> canRaisePredicate = null, Func<S, T, bool> canBindPredicate = null) {
			Binding = binding;
			RaiseAction = raiseAction;
			CanBindPredicate = canBindPredicate;
			CanRaisePredicate = canRaisePredicate;
		}

		/// <summary>
		/// Parameterized form: Binding, RaiseAction and CanRaisePredicate stay null, so Bind falls
		/// through to the parameterized binding.
		/// </summary>
		public Trigger(Action<S, T, Action<S, T, object>> binding, Action<S, T, object> raiseAction, Func<S, T, object, bool> canRaisePredicate = null, Func<S, T, bool> canBindPredicate = null) {
			BindingWithParameter = binding;
			RaiseActionWithParameter = raiseAction;
			CanBindPredicate = canBindPredicate;
			CanRaisePredicateWithParameter = canRaisePredicate;
		}

		/// <summary>
		/// Binding takes precedence. When it is null, the parameterized binding receives the
		/// three-argument Raise overload through method-group conversion.
		/// </summary>
		public void Bind(S source, T target) {
			if(!CanBind(source, target))
				return;
			if(Binding != null) {
				Binding(source, target, Raise);
				return;
			}
			BindingWithParameter(source, target, Raise);
		}
		/// <summary>
		/// A null predicate means binding is allowed.
		/// </summary>
		public bool CanBind(S source, T target) {
			return CanBindPredicate == null || CanBindPredicate(source, target);
		}
		/// <summary>
		/// The parameter picks the predicate. Null uses CanRaisePredicate, non-null uses
		/// CanRaisePredicateWithParameter, and a missing predicate for that case yields true.
		/// Example: a plain trigger raised with a non-null parameter finds no parameterized
		/// predicate and returns true.
		/// </summary>
		public bool CanRaise(S source, T target, object parameter = null) {
			if(parameter == null && CanRaisePredicate == null || parameter != null && CanRaisePredicateWithParameter == null)
				return true;
			if(parameter != null)
				return CanRaisePredicateWithParameter(source, target, parameter);
			return CanRaisePredicate(source, target);
		}
		/// <summary>
		/// RaiseAction is assigned only by the first constructor.
		/// </summary>
		public void Raise(S source, T target) {
			if(!CanRaise(source, target))
				return;
			RaiseAction(source, target);
		}
		/// <summary>
		/// RaiseActionWithParameter is assigned only by the second constructor.
		/// </summary>
		public void Raise(S source, T target, object parameter) {
			if(!CanRaise(source, target, parameter))
				return;
			RaiseActionWithParameter(source, target, parameter);
		}
	}
	
	/// <summary>
	/// A command aimed at a target of type T. The public constructor chosen decides whether
	/// execution takes a parameter. DisplayText, ToolTip, SvgImage, Tag and GroupIndex are data
	/// that the execution logic here never reads.
	/// </summary>
	public class Command<T> {
		public readonly CommandTargets Kind;
		protected readonly Action<T> ExecuteAction;
		protected readonly Action<T, object> ExecuteActionWithParameter;
		protected readonly Predicate<T> CanExecutePredicate;
		protected readonly Func<T, object, bool> CanExecutePredicateWithParameter;

		public event EventHandler CanExecuteChanged;

		/// <summary>
		/// Plain form: any parameter passed to Execute is dropped before it reaches the action. A
		/// groupIndex of -1 is the default.
		/// </summary>
		public Command(string displayText, Action<T> executeAction, Predicate<T> canExecutePredicate, object tag = null, CommandTargets kind = CommandTargets.All, SvgImage svgImage = null, int groupIndex = -1, string toolTip = "")
			: this(displayText, kind, tag, svgImage, groupIndex, toolTip) {
			CanExecutePredicate = canExecutePredicate;
			ExecuteAction = executeAction;
		}
		public Command(string displayText, Action<T, object> executeAction, Func<T, object, bool> canExecutePredicate, object tag = null, CommandTargets kind = CommandTargets.All, SvgImage svgImage = null, int groupIndex = -1, string toolTip = "")
			: this(displayText, kind, tag, svgImage, groupIndex, toolTip) {
			CanExecutePredicateWithParameter = canExecutePredicate;
			ExecuteActionWithParameter = executeAction;
		}

		/// <summary>
		/// Shared setup. A null or empty tooltip falls back to the display text, and the command
		/// starts enabled and visible.
		/// </summary>
		protected Command(string displayText, CommandTargets kind, object tag, SvgImage svgImage, int groupIndex, string toolTip) {
			DisplayText = displayText;
			Kind = kind;
			Tag = tag;
			SvgImage = svgImage;
			GroupIndex = groupIndex;
			ToolTip = string.IsNullOrEmpty(toolTip) ? DisplayText : toolTip;
			Enabled = Visible = true;
		}

		/// <summary>
		/// True only for commands built with the parameterized constructor.
		/// </summary>
		public bool HasParameter { get { return CanExecutePredicateWithParameter != null; } }
		public string DisplayText { get; set; }
		public string ToolTip { get; set; }
		public SvgImage SvgImage { get; set; }
		public object Tag { get; set; }
		public int GroupIndex { get; set; }
		public bool Enabled { get; set; }
		public bool Visible { get; set; }

		/// <summary>
		/// Enabled is checked first, so a disabled command refuses regardless of its predicate. The
		/// parameterized predicate wins when present; otherwise the plain one runs and the
		/// parameter is ignored.
		/// </summary>
		public bool CanExecute(T target, object parameter = null) {
			if(!Enabled)
				return false;
			if(CanExecutePredicateWithParameter != null)
				return CanExecutePredicateWithParameter(target, parameter);
			return CanExecutePredicate(target);
		}

		/// <summary>
		/// Casts the untyped target to T. A non-null target of another type throws
		/// InvalidCastException.
		/// </summary>
		public bool Execute(object target) {
			return Execute((T)target);
		}
		public bool Execute(T target) {
			return Execute(target, null);
		}
		/// <summary>
		/// Returns false with no side effects when CanExecute rejects. Otherwise it runs whichever
		/// action the constructor set and returns true.
		/// </summary>
		public bool Execute(T target, object parameter) {
			if(!CanExecute(target, parameter))
				return false;
			if(ExecuteActionWithParameter != null)
				ExecuteActionWithParameter(target, parameter);
			else
				ExecuteAction(target);
			return true;
		}
		/// <summary>
		/// Forwards the caller's sender and args to CanExecuteChanged subscribers, and does nothing
		/// when there are none.
		/// </summary>
		protected internal void RaiseCanExecuteChanged(object sender, EventArgs e) {
			if(CanExecuteChanged != null)
				CanExecuteChanged(sender, e);
		}
	}

	public static class SvgIconSurfaceCommands {
		/// <summary>
		/// Tag values that group the commands: those acting on the current selection and those
		/// acting on the whole icon.
		/// </summary>
		public const string SelectedItemCommandId = "selectedItemCommand";
		public const string ItemCommandId = "itemCommand";
		/// <summary>
		/// Dictionary keys. Several string values differ from the constant names, for example
		/// ShiftToUpCommandId is "ShiftTopCommand" and SetStyleColorCommandId is
		/// "SetFillColorCommand", so always look commands up by the constant.
		/// </summary>
		public const string FlipCommandId = "FlipCommand";
		public const string RotateCommandId = "RotateCommand";
		public const string RemoveCommandId = "RemoveCommand";
		public const string ShiftToLeftCommandId = "ShiftLeftCommand";
		public const string ShiftToRightCommandId = "ShiftRightCommand";
		public const string ShiftToUpCommandId = "ShiftTopCommand";
		public const string ShiftToDownCommandId = "ShiftBottomCommand";
		public const string SaveAsCommandId = "SaveAsCommand";
		public const string SaveCommandId = "SaveCommand";
		public const string NewIconCommandId = "NewIconCommand";
		public const string PreviewCommandId = "PreviewCommand";
		public const string SetStyleColorCommandId = "SetFillColorCommand";
		public const string SetCustomColorCommandId = "SetCustomColorCommand";
		public const string SetIconPaddingCommandId = "SetIconPaddingCommand";
		public const string FitIconToViewportCommandId = "FitIconToViewportCommand";
		public const string SetIconOriginalPaddingCommandId = "SetIconOriginalPaddingCommand";
		public const string BringForwardCommandId = "BringToFrontCommand";
		public const string SendBackwardCommandId = "SendToBackCommand";
		public const string ResetCommandId = "ResetCommand";
		public const string ExportToPngCommandId = "ExportToPngCommand";
		public const string ShowMagnifierCommandId = "ShowMagnifierCommand";
		public const string ToggleSnapToGridModeCommandId = "ToggleSnapToGridModeCommand";
		public const string ToggleViewPortModeCommandId = "ToggleViewPortModeCommand";
		public const string SaveIconPackCommandId = "SaveIconPackCommand";
		public const string ShowContextMenuCommandId = "ShowContextMenuCommand";
		/// <summary>
		/// Builds a new dictionary on every call, so each caller gets its own Command instances
		/// with independent Enabled and Visible state. Commands given string.Empty as display text
		/// also end up with an empty tooltip through the constructor's fallback.
		/// </summary>
		public static IDictionary<string, Command<SvgIconSurface>> Create() {
			Dictionary<string, Command<SvgIconSurface>> dictionary = new Dictionary<string, Command<SvgIconSurface>>();
			dictionary.Add(RotateCommandId, new Command<SvgIconSurface>(Localizer.GetString(StringId.Rotate), Rotate, CanExecuteCommandForSelectedItems, SelectedItemCommandId, CommandTargets.All, Resources.Rotate));
			dictionary.Add(FlipCommandId, new Command<SvgIconSurface>(Localizer.GetString(StringId.Flip), Flip, CanExecuteCommandForSelectedItems, SelectedItemCommandId, CommandTargets.All, Resources.Flip));
			dictionary.Add(RemoveCommandId, new Command<SvgIconSurface>(Localizer.GetString(StringId.Remove), Remove, CanExecuteCommandForSelectedItems, SelectedItemCommandId, CommandTargets.All, Resources.Delete));
			dictionary.Add(ShiftToLeftCommandId, new Command<SvgIconSurface>(Localizer.GetString(StringId.ShiftToLeft), ShiftToLeft, CanExecuteCommandForSelectedItems, SelectedItemCommandId, CommandTargets.Control, Resources.Left));
			dictionary.Add(ShiftToRightCommandId, new Command<SvgIconSurface>(Localizer.GetString(StringId.ShiftToRight), ShiftToRight, CanExecuteCommandForSelectedItems, SelectedItemCommandId, CommandTargets.Control, Resources.Right));
			dictionary.Add(ShiftToUpCommandId, new Command<SvgIconSurface>(Localizer.GetString(StringId.ShiftToUp), ShiftToUp, CanExecuteCommandForSelectedItems, SelectedItemCommandId, CommandTargets.Control, Resources.Up));
			dictionary.Add(ShiftToDownCommandId, new Command<SvgIconSurface>(Localizer.GetString(StringId.ShiftToDown), ShiftToDown, CanExecuteCommandForSelectedItems, SelectedItemCommandId, CommandTargets.Control, Resources.Down));
			// Whole-icon commands need at least one item on the surface rather than a selection.
			dictionary.Add(SaveAsCommandId, new Command<SvgIconSurface>(Localizer.GetString(StringId.SaveAs), SaveAs, CanExecuteCommandForItems, ItemCommandId, CommandTargets.Control, Resources.SaveAs));
			// Save also requires IconService.CanSaveIcon, so an icon that the service reports as
			// unsaveable keeps the command disabled even when items exist.
			dictionary.Add(SaveCommandId, new Command<SvgIconSurface>(Localizer.GetString(StringId.Save), Save, t => CanExecuteSaveCommand(t), ItemCommandId, CommandTargets.Control, Resources.Save));
			dictionary.Add(NewIconCommandId, new Command<SvgIconSurface>(Localizer.GetString(StringId.NewIcon), NewIcon, CanExecuteCommandForItems, ItemCommandId, CommandTargets.Control));
			// The preview action is a no-op. Executing it only reports true or false depending on
			// whether items exist.
			dictionary.Add(PreviewCommandId, new Command<SvgIconSurface>(string.Empty, _ => { }, CanExecuteCommandForItems, ItemCommandId, CommandTargets.Control));
			dictionary.Add(ExportToPngCommandId, new Command<SvgIconSurface>(Localizer.GetString(StringId.ExportToPng), ExportToPng, CanExecuteCommandForItems, ItemCommandId, CommandTargets.Control, Resources.ExportToPng));
			// The color commands use the parameterized form so that gallery and color-picker event
			// args reach the action. Their predicates ignore those args.
			dictionary.Add(SetStyleColorCommandId, new Command<SvgIconSurface>(string.Empty, SetStyleColor, (t, _) => { return CanExecuteCommandForSelectedItems(t); }, SelectedItemCommandId, CommandTargets.Control));
			dictionary.Add(SetCustomColorCommandId, new Command<SvgIconSurface>(string.Empty, SetCustomColor, (t, _) => { return CanExecuteCommandForSelectedItems(t); }, SelectedItemCommandId, CommandTargets.Control));
			// The three padding commands share one predicate and differ only in the PaddingF?
			// value looked up by their own id: 2, 0, or null for the original padding.
			dictionary.Add(SetIconPaddingCommandId, new Command<SvgIconSurface>(Localizer.GetString(StringId.TwoPixelsMargins), s => { SetIconContentPadding(s, GetPaddingValueToCommand(SetIconPaddingCommandId)); }, CanExecuteSetContentPaddingCommand, SelectedItemCommandId, CommandTargets.Control, Resources.IconWith2pxPaddings));
			dictionary.Add(FitIconToViewportCommandId, new Command<SvgIconSurface>(Localizer.GetString(StringId.RemoveMargins), s => { SetIconContentPadding(s, GetPaddingValueToCommand(FitIconToViewportCommandId)); }, CanExecuteSetContentPaddingCommand, SelectedItemCommandId, CommandTargets.Control, Resources.IconWithoutPaddings));
			dictionary.Add(SetIconOriginalPaddingCommandId, new Command<SvgIconSurface>(Localizer.GetString(StringId.KeepDefaultMargins), s => { SetIconContentPadding(s, GetPaddingValueToCommand(SetIconOriginalPaddingCommandId)); }, CanExecuteSetContentPaddingCommand, SelectedItemCommandId, CommandTargets.Control, Resources.IconWithOriginalPaddings));
			// Both z-order commands share group index 2.
			dictionary.Add(BringForwardCommandId, new Command<SvgIconSurface>(Localizer.GetString(StringId.BringForward), BringForward, CanExecuteCommandForSelectedItems, SelectedItemCommandId, CommandTargets.All, Resources.Forward, 2));
			dictionary.Add(SendBackwardCommandId, new Command<SvgIconSurface>(Localizer.GetString(StringId.SendBackward), SendBackward, CanExecuteCommandForSelectedItems, SelectedItemCommandId, CommandTargets.All, Resources.Backward, 2));
			dictionary.Add(ResetCommandId, new Command<SvgIconSurface>(Localizer.GetString(StringId.Reset), Reset, CanExecuteCommandForItems, ItemCommandId, CommandTargets.Control, Resources.Clear));
			// The magnifier is always executable, even on an empty surface.
			dictionary.Add(ShowMagnifierCommandId, new Command<SvgIconSurface>(Localizer.GetString(StringId.ShowMagnifier), ShowMagnifier, _ => { return true; }, ItemCommandId, CommandTargets.Control, Resources.Magnifier));
			dictionary.Add(ToggleSnapToGridModeCommandId, new Command<SvgIconSurface>(Localizer.GetString(StringId.ToggleSnapToGridMode), ToggleSnapToGridMode, CanExecuteCommandForItems, ItemCommandId, CommandTargets.Control, toolTip: Localizer.GetString(StringId.ToggleSnapToGridModeToolTip)));
			// Tag is null, so this command belongs to neither group. Its parameter must be the
			// MouseEventArgs of the click.
			dictionary.Add(ShowContextMenuCommandId, new Command<SvgIconSurface>(string.Empty, ShowContextMenu, (t, _) => { return true; }, null, CommandTargets.Control));
			return dictionary;
		}

		/// <summary>
		/// Counts every selected item except the diagram root, so a selection holding only the root
		/// disables these commands.
		/// </summary>
		static bool CanExecuteCommandForSelectedItems(SvgIconSurface surface) {
			return surface.SelectedItems.Any(x => !(x is DiagramRoot));
		}

		/// <summary>
		/// True when the surface holds at least one item, whether or not anything is selected.
		/// </summary>
		static bool CanExecuteCommandForItems(SvgIconSurface surface) {
			return surface.Items.Any();
		}

		/// <summary>
		/// Keeps selected containers as they are, maps every other selected item to its parent,
		/// then removes duplicates. For example, two selected shapes in one container plus that
		/// container yield the container once. The query is lazy and is evaluated on each
		/// enumeration.
		/// </summary>
		public static IEnumerable<DiagramItem> GetSelectedItems(SvgIconSurface surface) {
			return surface.SelectedItems.Select(i => i is DiagramContainer ? i : i.ParentItem).Distinct();
		}
		/// <summary>
		/// Transforms act on the resolved containers, not on individual shapes.
		/// </summary>
		static void Flip(SvgIconSurface svgIconSurface) {
			foreach(var item in GetSelectedItems(svgIconSurface))
				DiagramItemTransformHelper.Flip(item);
		}
		static void Rotate(SvgIconSurface svgIconSurface) {
			foreach(var item in GetSelectedItems(svgIconSurface))
				DiagramItemTransformHelper.Rotate(item);
		}
		static void Remove(SvgIconSurface svgIconSurface) {
			svgIconSurface.DeleteItems(GetSelectedItems(svgIconSurface));
		}

		/// <summary>
		/// The step passed to Shift is 2 in SnapToMajorCell mode and 1 in any other mode. The other
		/// three shift methods use the same rule.
		/// </summary>
		static void ShiftToLeft(SvgIconSurface svgIconSurface) {
			foreach(var item in GetSelectedItems(svgIconSurface))
				DiagramItemTransformHelper.Shift(item, Direction.Left, svgIconSurface.OptionsBehavior.SnapToGridMode == SnapToGridMode.SnapToMajorCell ? 2 : 1);
		}
		static void ShiftToRight(SvgIconSurface svgIconSurface) {
			foreach(var item in GetSelectedItems(svgIconSurface))
				DiagramItemTransformHelper.Shift(item, Direction.Right, svgIconSurface.OptionsBehavior.SnapToGridMode == SnapToGridMode.SnapToMajorCell ? 2 : 1);
		}
		static void ShiftToUp(SvgIconSurface svgIconSurface) {
			foreach(var item in GetSelectedItems(svgIconSurface))
				DiagramItemTransformHelper.Shift(item, Direction.Up, svgIconSurface.OptionsBehavior.SnapToGridMode == SnapToGridMode.SnapToMajorCell ? 2 : 1);
		}
		static void ShiftToDown(SvgIconSurface svgIconSurface) {
			foreach(var item in GetSelectedItems(svgIconSurface))
				DiagramItemTransformHelper.Shift(item, Direction.Down, svgIconSurface.OptionsBehavior.SnapToGridMode == SnapToGridMode.SnapToMajorCell ? 2 : 1);
		}
		/// <summary>
		/// All file operations delegate to the surface's IconService.
		/// </summary>
		static void SaveAs(SvgIconSurface surface) {
			surface.IconService.SaveIconAs();
		}
		static bool CanExecuteSaveCommand(SvgIconSurface surface) {
			return surface.Items.Any() && surface.IconService.CanSaveIcon;
		}
		static void Save(SvgIconSurface surface) {
			surface.IconService.SaveIcon(false);
		}
		/// <summary>
		/// NewIcon and Reset make the identical call, Reset(true).
		/// </summary>
		static void NewIcon(SvgIconSurface surface) {
			surface.IconService.Reset(true);
		}
		static void ExportToPng(SvgIconSurface surface) {
			surface.IconService.ExportToPng();
		}
		static void Reset(SvgIconSurface surface) {
			surface.IconService.Reset(true);
		}
		/// <summary>
		/// The parameter must be MouseEventArgs; the context menu opens at its Location.
		/// </summary>
		static void ShowContextMenu(SvgIconSurface surface, object eventArgs) {
			MouseEventArgs mouseArgs = eventArgs as MouseEventArgs;
			surface.ShowContextMenu(mouseArgs.Location);
		}
		static void BringForward(SvgIconSurface svgIconSurface) {
			svgIconSurface.BringItemsForward(GetSelectedItems(svgIconSurface));
		}
		static void SendBackward(SvgIconSurface svgIconSurface) {
			svgIconSurface.SendItemsBackward(GetSelectedItems(svgIconSurface));
		}
		/// <summary>
		/// Handles a color gallery click. An Outline selection sends the color to the stroke, and
		/// any other selection sends it to the fill. The item's Tag string names the style.
		/// </summary>
		static void SetStyleColor(SvgIconSurface svgIconSurface, object eventArgs) {
			GalleryItemEventArgs galleryItemArgs = eventArgs as GalleryItemEventArgs;
			bool isStrokeSelected = svgIconSurface.SelectionInfo.SelectionType == SvgElementSelectionType.Outline;
			string name = galleryItemArgs.Item.Tag as string;
			// The CustomColor item does not recolor anything. It only copies the selected shape's
			// currently displayed stroke or fill color into the gallery item, and does so only
			// when the selection is an SvgElementShape.
			if(name == "CustomColor") {
				var customColorGalleryItem = galleryItemArgs.Item as SvgCustomColorGalleryItem;
				var selectedItem = svgIconSurface.SelectionInfo.SelectedItem as SvgElementShape;
				if(selectedItem != null) {
					Color selectedItemColor = isStrokeSelected ? selectedItem.Style.DisplayStrokeColor : selectedItem.Style.DisplayFillColor;
					customColorGalleryItem.SetColorCore(selectedItemColor);
				}
				return;
			}
			if(isStrokeSelected) {
				// The stroke path looks up the palette color by style name in strokePalette and
				// passes false as the last flag. The fill path below applies the style by name
				// instead.
				DiagramItemTransformHelper.SetStroke(svgIconSurface.SelectionInfo.SelectedItem, IconPalettes.GetPaletteColorByStyle("strokePalette", name), false);
				return;
			}
			DiagramItemTransformHelper.SetStyle(svgIconSurface.SelectionInfo.SelectedItem, name);
		}
		/// <summary>
		/// Applies the picked color to the stroke when an outline is selected and otherwise to the
		/// fill. It passes true as the last flag, unlike the palette path for strokes.
		/// </summary>
		static void SetCustomColor(SvgIconSurface svgIconSurface, object eventArgs) {
			CustomColorChangedEventArgs customColorChangedEventArgs = eventArgs as CustomColorChangedEventArgs;
			if(svgIconSurface.SelectionInfo.SelectionType == SvgElementSelectionType.Outline) {
				DiagramItemTransformHelper.SetStroke(svgIconSurface.SelectionInfo.SelectedItem, customColorChangedEventArgs.Color, true);
				return;
			}
			DiagramItemTransformHelper.SetFill(svgIconSurface.SelectionInfo.SelectedItem, customColorChangedEventArgs.Color, true);
		}
		/// <summary>
		/// ToList snapshots the resolved items before any is modified, so the lazy selection query
		/// is not re-evaluated mid-loop. A null value is passed through to the helper as is.
		/// </summary>
		static void SetIconContentPadding(SvgIconSurface svgIconSurface, PaddingF? value) {
			foreach(var item in GetSelectedItems(svgIconSurface).ToList())
				DiagramItemTransformHelper.SetContentPaddingValue(item, value);
		}
		/// <summary>
		/// The surface argument is not used. The dialog opens with no owner and the stored zoom
		/// factor, and whatever factor it returns is written back and the settings are saved.
		/// </summary>
		static void ShowMagnifier(SvgIconSurface svgIconSurface) {
			var dialogResult = MagnifierDialog.ShowDialog(null, Settings.Default.MagnifierZoomFactor);
			Settings.Default.MagnifierZoomFactor = dialogResult.ZoomFactor;
			Settings.Default.Save();
		}
		/// <summary>
		/// Maps padding command ids to values: FitIconToViewport gives PaddingF(0), SetIconPadding
		/// gives PaddingF(2), and every other id, including SetIconOriginalPadding, gives null.
		/// </summary>
		internal static PaddingF? GetPaddingValueToCommand(string commandId) {
			switch(commandId) {
				case FitIconToViewportCommandId:
					return new PaddingF(0f);
				case SetIconPaddingCommandId:
					return new PaddingF(2.0f);
				default:
					return null;
			}
		}
		/// <summary>
		/// Only the first resolved item is examined. An empty selection gives null and therefore
		/// false.
		/// </summary>
		internal static bool CanExecuteSetContentPaddingCommand(SvgIconSurface svgIconSurface) {
			var first = GetSelectedItems(svgIconSurface).FirstOrDefault();
            // A shape stands for its parent container.
            var container = first is SvgElementShape ? first.ParentItem : first;
			SvgElementContainer svgElementContainer = container as SvgElementContainer;
			// Enabled only when that item is an SvgElementContainer whose Area is IconArea.Center.
			return svgElementContainer != null && svgElementContainer.Area == IconArea.Center;
		}
		/// <summary>
		/// Advances to the next enum value by its underlying int and wraps to the first after the
		/// last. With three values, for example, index 2 becomes (2 + 1) % 3 = 0. The arithmetic
		/// matches the enum only when its values run consecutively from 0.
		/// </summary>
		static void ToggleSnapToGridMode(SvgIconSurface svgIconSurface) {
			int count = Enum.GetValues(typeof(SnapToGridMode)).Length;
			svgIconSurface.OptionsBehavior.SnapToGridMode = (SnapToGridMode)(((int)svgIconSurface.OptionsBehavior.SnapToGridMode + 1) % count);
		}
	}
}
