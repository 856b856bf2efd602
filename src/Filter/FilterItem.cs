/*
 * Builds one collapsible filter panel for a single property and turns its inputs into a predicate
 * over plants. The constructor adds a clickable header label. It then adds hidden inputs chosen by
 * the property's data type, each kept in a list and most found again later by control name.
 * Clicking the header toggles the panel open or closed, resizing it by the inputs' heights. While
 * open, ValidateFilter rejects unusable input and GetWhereCondition reads the inputs into a
 * lambda; while closed, it returns null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LibPlantsCatalog.DatabaseLayer;
using LibPlantsCatalog.UI;

namespace LibPlantsCatalog.Filter
{
	public class FilterItem : ControlPlacement , IFilterItem 
	{
		private Guid _id;
		private bool _is_active;

		private Control _base;

		private Label _text;

		/// <summary>
		/// Every hidden child of the panel, including the trailing spacer; OpenFilter and
		/// CloseFilter walk this list to compute the height change.
		/// </summary>
		List<IControlPlacement> _controlPlacementliList;

		private DataTypes _type;

		/// <summary>
		/// prop_dl is read only for DataTypes.List, where it supplies one checkbox per selection.
		/// </summary>
		public FilterItem( DockStyle dock, int height, Control basic, DataTypes type, string text, Guid id , IPropertyDynamicList prop_dl = null )
			:base( dock, height, basic, new Panel() )
		{
			_id = id;
			_type = type;
			_controlPlacementliList = new List<IControlPlacement>();
			_is_active = false;
			_base = basic;

			(UIElement as Panel).BackColor = Color.White;
			( UIElement as Panel ).BorderStyle = BorderStyle.None;
			( UIElement as Panel ).Padding = new Padding( 5,0,5,0 );

			_text = new Label();
			_text.Dock = DockStyle.Top;
			_text.Text = text;
			_text.TextAlign = ContentAlignment.MiddleCenter;
			_text.BorderStyle = BorderStyle.FixedSingle;
			_text.BackColor = Color.White;
			_text.Click += FilterClicked;

			UIElement.Controls.Add( _text );

			switch ( type )
			{
				case DataTypes.Date:
					{
						var label_from = new ControlPlacement( DockStyle.Bottom, 20, UIElement, new Label() );
						label_from.UIElement.Visible = false;
						( label_from.UIElement as Label ).TextAlign = ContentAlignment.MiddleLeft;
						( label_from.UIElement as Label ).Text = "From :";

						var datetime_from = new ControlPlacement( DockStyle.Bottom, 25, UIElement, new DateTimePicker() );
						datetime_from.UIElement.Visible = false;
						// Date and Digit both use the names FROMTB and TOTB; GetWhereCondition
						// casts them to DateTimePicker or TextBox according to _type.
						datetime_from.UIElement.Name = "FROMTB";

						var label_to = new ControlPlacement( DockStyle.Bottom, 20, UIElement, new Label() );
						label_to.UIElement.Visible = false;
						( label_to.UIElement as Label ).TextAlign = ContentAlignment.MiddleLeft;
						( label_to.UIElement as Label ).Text = "To :";

						var datetime_to = new ControlPlacement( DockStyle.Bottom, 25, UIElement, new DateTimePicker() );
						datetime_to.UIElement.Visible = false;
						datetime_to.UIElement.Name = "TOTB";

						_controlPlacementliList.Add( label_from );
						_controlPlacementliList.Add( label_to );
						_controlPlacementliList.Add( datetime_from );
						_controlPlacementliList.Add( datetime_to );
					}
					break;
				case DataTypes.List:
					{
						foreach ( var item in prop_dl.Selections )
						{
							var list_ch = new ControlPlacement( DockStyle.Bottom, 30, UIElement, new CheckBox() );
							list_ch.UIElement.Visible = false;
							// The placement height of 30 is overridden to 25, so each list
							// checkbox adds 25 when the filter opens.
							list_ch.UIElement.Height = 25;
							list_ch.UIElement.Name = "LISTCH";
							( list_ch.UIElement as CheckBox ).CheckAlign = ContentAlignment.MiddleCenter;
							( list_ch.UIElement as CheckBox ).Text = item;

							_controlPlacementliList.Add( list_ch );
						}
					}
					break;
				case DataTypes.String:
					{
						var label_cont = new ControlPlacement( DockStyle.Bottom, 20, UIElement, new Label() );
						label_cont.UIElement.Visible = false;
						( label_cont.UIElement as Label ).TextAlign = ContentAlignment.MiddleLeft;
						( label_cont.UIElement as Label ).Text = "Contains :";

						var textbox_cont = new ControlPlacement( DockStyle.Bottom, 25, UIElement, new TextBox() );
						textbox_cont.UIElement.Visible = false;
						textbox_cont.UIElement.Name = "CONT";
						( textbox_cont.UIElement as TextBox ).TextAlign = HorizontalAlignment.Left;

						_controlPlacementliList.Add( label_cont );
						_controlPlacementliList.Add( textbox_cont );
					}
					break;
				case DataTypes.Digit:
					{
						var label_from = new ControlPlacement( DockStyle.Bottom, 20, UIElement, new Label() );
						label_from.UIElement.Visible = false;
						( label_from.UIElement as Label ).TextAlign = ContentAlignment.MiddleLeft;
						( label_from.UIElement as Label ).Text = "From :";

						var textbox_from = new ControlPlacement( DockStyle.Bottom, 25, UIElement, new TextBox() );
						textbox_from.UIElement.Visible = false;
						textbox_from.UIElement.Name = "FROMTB";
						( textbox_from.UIElement as TextBox ).TextAlign = HorizontalAlignment.Left;

						var label_to = new ControlPlacement( DockStyle.Bottom, 20, UIElement, new Label() );
						label_to.UIElement.Visible = false;
						( label_to.UIElement as Label ).TextAlign = ContentAlignment.MiddleLeft;
						( label_to.UIElement as Label ).Text = "To :";

						var textbox_to = new ControlPlacement( DockStyle.Bottom, 25, UIElement, new TextBox() );
						textbox_to.UIElement.Visible = false;
						textbox_to.UIElement.Name = "TOTB";
						( textbox_to.UIElement as TextBox ).TextAlign = HorizontalAlignment.Left;

						_controlPlacementliList.Add( label_from );
						_controlPlacementliList.Add( label_to );
						_controlPlacementliList.Add( textbox_from );
						_controlPlacementliList.Add( textbox_to );
					}
					break;
				case DataTypes.Bool:
					{
						var check = new ControlPlacement( DockStyle.Bottom, 30, UIElement, new CheckBox() );
						check.UIElement.Visible = false;
						check.UIElement.Height = 25;
						check.UIElement.Name = "BOOLCH";
						( check.UIElement as CheckBox ).CheckAlign = ContentAlignment.MiddleCenter;

						_controlPlacementliList.Add( check );
					}
					break;
			}

			// Spacer label of height 10, added for every type, giving a gap below the inputs when
			// open.
			ControlPlacement placing = new ControlPlacement( DockStyle.Bottom, 10, UIElement, new Label() );

			_controlPlacementliList.Add( placing );
		}

		/// <summary>
		/// Adds the summed child heights to the panel. For Date that is 20+25+20+25+10 = 100, for
		/// String 20+25+10 = 55 and for Bool 25+10 = 35.
		/// </summary>
		private void OpenFilter()
		{
			int open_size = 0;

			foreach ( var item in _controlPlacementliList )
			{
				open_size += item.UIElement.Height;
				item.UIElement.Visible = true;
			}

			UIElement.Height += open_size;

			( UIElement as Panel ).BackColor = Color.WhiteSmoke;
			( UIElement as Panel ).BorderStyle = BorderStyle.Fixed3D;
		}

		/// <summary>
		/// Subtracts the same sum, which stays equal to what OpenFilter added as long as no child
		/// height changes while open.
		/// </summary>
		private void CloseFilter()
		{
			int open_size = 0;

			foreach ( var item in _controlPlacementliList )
			{
				open_size += item.UIElement.Height;
				item.UIElement.Visible = false;
			}

			UIElement.Height -= open_size;

			( UIElement as Panel ).BackColor = Color.White;
			( UIElement as Panel ).BorderStyle = BorderStyle.None;
		}

		/// <summary>
		/// Toggles between open and closed on each click and flips _is_active, which gates both
		/// GetWhereCondition and ValidateFilter.
		/// </summary>
		private void FilterClicked( object sender, EventArgs e )
		{
			Label s = sender as Label;

			if ( !_is_active )
			{
				_text.BorderStyle = BorderStyle.FixedSingle;
				s.BackColor = Color.SteelBlue;
				s.ForeColor = Color.White;
				OpenFilter();
			}
			else
			{
				_text.BorderStyle = BorderStyle.FixedSingle;
				s.BackColor = Color.White;
				s.ForeColor = Color.Black;
				CloseFilter();
			}

			_is_active = !_is_active;
		}

		/// <summary>
		/// Detaches the handler and removes the header, the child controls and the panel from their
		/// parents; nothing is disposed here.
		/// </summary>
		public void ClearAllUI()
		{
			_text.Click -= FilterClicked;
			UIElement.Controls.Remove( _text );

			foreach ( var item in _controlPlacementliList )
			{
				UIElement.Controls.Remove( item.UIElement );
			}

			_base.Controls.Remove( UIElement );
		}

		public bool IsActive => _is_active;

		/// <summary>
		/// Input values are read once here and captured, so later edits in the panel do not change
		/// a predicate already returned.
		/// </summary>
		public Func<PlantDynamic, bool> GetWhereCondition()
		{
			if ( _is_active )
			{
				switch ( _type )
				{
					case DataTypes.Digit:
						var f1 = ( UIElement.Controls.Find( "FROMTB", true )[0] as TextBox );
						var f2 = ( UIElement.Controls.Find( "TOTB", true )[0] as TextBox );

						int int_from = 0;
						int int_to = 0;

						// A failed parse leaves 0, so without ValidateFilter an empty To box gives
						// the range 0 to 0.
						int.TryParse( f1.Text, out int_from );
						int.TryParse( f2.Text, out int_to );

						// Both bounds are inclusive: From 3 and To 7 accept values 3 through 7.
						return p => p.GetValue<int>( _id ).Value >= int_from && p.GetValue<int>( _id ).Value <= int_to;
					case DataTypes.String:
						var s = ( UIElement.Controls.Find( "CONT", true )[0] as TextBox );

						string text = s.Text;

						// Substring match that is case-sensitive under the default string
						// comparison.
						return prop => prop.GetValue<string>( _id ).Value.Contains( text );
					case DataTypes.List:
						var items = UIElement.Controls.Find( "LISTCH", true );

						List<CheckBox> box_items = new List<CheckBox>();

						foreach ( var item in items )
						{
							box_items.Add( item as CheckBox );
						}

						List<string> containings = new List<string>();

						foreach ( var item in box_items )
						{
							if ( item.Checked )
							{
								containings.Add( item.Text );
							}
						}

						Func<PlantDynamic, bool> final = null;

						// With no box checked, the List filter returns null, the same result as an
						// inactive filter.
						if ( containings.Count > 0 )
						{
							string text_list = containings.FirstOrDefault();

							// The first checked entry starts the predicate and is removed; each
							// remaining one is chained with AndAlso, so checking A and B starts
							// from A and then adds B.
							final = p => p.GetValue<List<string>>( this._id ).Value.Contains( text_list );

							containings.Remove( text_list );

							foreach ( var item in containings )
							{
								final = final.AndAlso( p => p.GetValue<List<string>>( this._id ).Value.Contains( item )  );
							}
						}

						return final;
					case DataTypes.Bool:
						var b = ( UIElement.Controls.Find( "BOOLCH", true )[0] as CheckBox );

						bool checked_ = b.Checked;

						// An open Bool filter always tests the checkbox state, so leaving it
						// unchecked matches plants whose value is false.
						return p => p.GetValue<bool>( this._id ).Value.Equals( checked_ );
					case DataTypes.Date:
						var d1 = ( UIElement.Controls.Find( "FROMTB", true )[0] as DateTimePicker );
						var d2 = ( UIElement.Controls.Find( "TOTB", true )[0] as DateTimePicker );

						var date_from = d1.Value;
						var date_to = d2.Value;

						return p => p.GetValue<DateTime>( this._id ).Value >= date_from && p.GetValue<DateTime>( this._id ).Value <= date_to;
					default:
						{
							// Reached only for a DataTypes value with no case above.
							throw new Exception();
						}
				}
			}

			return null;
		}

		/// <summary>
		/// Throws with a message naming the property. It covers only String, Digit and Date; List
		/// and Bool input is never rejected.
		/// </summary>
		public void ValidateFilter()
		{
			if ( _is_active )
			{
				if ( _type == DataTypes.String )
				{
					var s = ( UIElement.Controls.Find( "CONT", true )[0] as TextBox );

					if ( string.IsNullOrEmpty( s.Text ) )
						throw new Exception( "Please fill in filter text of property " + _text.Text );
				}

				if ( _type == DataTypes.Digit )
				{
					var f1 = ( UIElement.Controls.Find( "FROMTB", true )[0] as TextBox );
					var f2 = ( UIElement.Controls.Find( "TOTB", true )[0] as TextBox );

					int int_from = 0;
					int int_to = 0;

					// Both boxes must parse as int, so empty or non-numeric input fails here
					// instead of silently becoming 0.
					if ( !int.TryParse( f1.Text, out int_from ) || !int.TryParse( f2.Text, out int_to ) )
					{
						throw new Exception( "Please fill in filter text only digits of property " + _text.Text );
					}

					if ( int_from > int_to )
						throw new Exception( "From is bigger than to of property "+_text.Text );
				}

				if ( _type == DataTypes.Date )
				{

					var d1 = ( UIElement.Controls.Find( "FROMTB", true )[0] as DateTimePicker );
					var d2 = ( UIElement.Controls.Find( "TOTB", true )[0] as DateTimePicker );

					var date_from = d1.Value;
					var date_to = d2.Value;

					if ( date_from > date_to )
						throw new Exception( "From is bigger than to of property " + _text.Text );

				}
			}
		}
	}
}
