/*
 * A WinForms button whose Click handlers receive a CancelEventArgs. Handlers run before the base
 * click processing, and if any of them sets Cancel, that processing (and the base Click event it
 * raises) is skipped.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Garvaren.MotorSizer
{
	public class ButtonWithCancelableClick : Button
	{
		#region Declarations
		private CancelEventHandler cancelableClickEvent;
		#endregion

		#region Events
		/// <summary>
		/// Hides Button.Click with the new modifier. Code holding this type subscribes to the
		/// cancelable list, while code holding a plain Button reference still reaches the ordinary
		/// Click event.
		/// </summary>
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
