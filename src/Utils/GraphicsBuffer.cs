/*
 * Off-screen bitmap with a lazily created Graphics that handlers draw into and that is later drawn
 * onto another Graphics. ModifyMode decides whether Get starts empty or keeps earlier drawing.
 * FlushMode places the buffer before, after or instead of a supplied draw action.
 */
using System;
using System.Drawing;

namespace SvgIconBuilder.Utils {
	public class GraphicsBuffer : IDisposable {
		Bitmap bufferCore;
		ModifyMode modifyModeCore;
		Size sizeCore;
		Graphics graphicsCore;
		public GraphicsBuffer(Size size) {
			Size = size;
		}
		public void Dispose() {
			// Disposal copies nothing into a new buffer.
			modifyModeCore = ModifyMode.Clear;
			Buffer = null;			
		}
		Bitmap Buffer {
			get {
				if(bufferCore == null) {
					// Bitmap throws ArgumentException on a zero width or height, so Size must be
					// positive before first use.
					bufferCore = new Bitmap(Size.Width, Size.Height);
				}
				return bufferCore;
			}
			set {
				Bitmap older = bufferCore;
				// The old Graphics is disposed first. In Append mode, the old bitmap is drawn at
				// the origin of a fresh one of the current Size, cropped or padded when sizes
				// differ.
				Graphics = null;
				bufferCore = value;
				if(older == null) return;
				if(ModifyMode == ModifyMode.Append) AppendBitmapTo(older, Graphics);
				older.Dispose();
			}
		}
		public ModifyMode ModifyMode {
			get { return modifyModeCore; }
			set {
				if(modifyModeCore == value) return;
				modifyModeCore = value;
				Buffer = null;
			}
		}
		public FlushMode FlushMode { get; set; }
		public Size Size {
			get { return sizeCore; }
			set {
				if(sizeCore == value) return;
				sizeCore = value;
				Buffer = null;
			}
		}
		Graphics Graphics {
			get {
				if(graphicsCore == null) {
					graphicsCore = Graphics.FromImage(Buffer);
				}
				return graphicsCore;
			}
			set {
				if(graphicsCore != null) graphicsCore.Dispose();
				graphicsCore = value;
			}
		}
		public Graphics Get() {
			if(ModifyMode == ModifyMode.Clear) Buffer = null;
			return Graphics;
		}
		public void Flush(Graphics graphics, Action<Graphics> drawAction = null) {
			if(FlushMode == FlushMode.Before) {
				AppendTo(graphics);
			}
			if(drawAction != null && FlushMode != FlushMode.Replace) drawAction(graphics);
			if(FlushMode == FlushMode.Append || FlushMode == FlushMode.Replace) {
				AppendTo(graphics);
			}
		}
		public void AppendTo(Graphics graphics) {
			AppendBitmapTo(Buffer, graphics);
		}
		void AppendBitmapTo(Bitmap buffer, Graphics graphics) {
			graphics.DrawImage(buffer, Point.Empty);
		}
	}
}
