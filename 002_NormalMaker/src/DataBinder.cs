/*
 * Replaces a WinForms control's data binding for one property: any binding already on that
 * property is removed before the new one is added, so a property is never bound twice.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace NormalMaker
{
    static class DataBinder
    {
        public static void BindField(Control control, string propertyName, object dataSource, string dataMember, bool formattingEnabled = false, DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged)
        {
            Binding myBinding;

            // Walks backward so that removing an entry does not shift an index the loop has yet to
            // visit; adding a second binding to an already bound property would make the WinForms
            // bindings collection throw.
            for (int i = control.DataBindings.Count - 1; i >= 0; i--)
            {
                myBinding = control.DataBindings[i];
                if (myBinding.PropertyName == propertyName)
                    control.DataBindings.Remove(myBinding);
            }

            control.DataBindings.Add(propertyName, dataSource, dataMember, formattingEnabled, dataSourceUpdateMode);
        }


    }
}
