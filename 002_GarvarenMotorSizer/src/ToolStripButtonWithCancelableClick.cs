/*
 * A ToolStrip button whose Click handlers receive a CancelEventArgs. Handlers run first, and
 * setting Cancel in any of them stops the base click processing and the ordinary Click event.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Garvaren.MotorSizer
{
	public class ToolStripButtonWithCancelableClick : ToolStripButton
	{
		#region Declarations
		private CancelEventHandler cancelableClickEvent;
		#endregion

		#region Events
		public new event CancelEventHandler Click
		{
			add
			{
				cancelableClickEvent += value;
			}
			remove
			{
				cancelableClickEvent -= value;
			}
		}
		#endregion

		#region OnClick()
		protected override void OnClick(EventArgs e)
		{
			// Cancel starts false, so with no handlers, or with handlers that leave it alone, the
			// base click still runs.
			CancelEventArgs cancelArgs = new CancelEventArgs( false );
			
			if(this.cancelableClickEvent != null )
			{
				this.cancelableClickEvent(this, cancelArgs);
			}

			// call the base OnClick only if the click hasn't been canceled
			//
			if(!cancelArgs.Cancel)
				base.OnClick(e);
		}
		#endregion
	}
}
