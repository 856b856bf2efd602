/*
 * Places a WinForms control inside a parent, either docked with a fixed height or at an absolute
 * position and size. Either way the control is added to the parent at construction and is exposed
 * through UIElement. Disposing releases the control and drops the reference, so UIElement is null
 * afterwards.
 */
using System;
using System.Windows.Forms;

namespace LibPlantsCatalog.UI
{
	public class ControlPlacement : IControlPlacement, IDisposable
	{
		protected Control _control;

		public ControlPlacement( DockStyle dock, int height, Control basic, Control control )
		{
			// Both the parent and the child are required; a null for either throws before anything
			// is added.
			if ( control is null || basic is null )
				throw new Exception( "UI Element is null!" );

			_control = control;
			_control.Dock = dock;
			_control.Height = height;

			basic.Controls.Add( _control );
		}

		public ControlPlacement( int Xpos, int Ypos,int height, int width, Control basic, Control control )
		{
			if ( control is null || basic is null )
				throw new Exception( "UI Element is null!" );

			_control = control;
			_control.Left = Xpos;
			_control.Top = Ypos;
			_control.Width = width;
			_control.Height = height;
			basic.Controls.Add( _control );
		}

		public Control UIElement => _control;
		public virtual void Dispose()
		{
			_control.Dispose();
			_control = null;
		}
	}
}
