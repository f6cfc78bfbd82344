/*
 * Binds one control property to a data source member, replacing any earlier binding of that same
 * property.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace HeightMaker
{
    static class DataBinder
    {
        public static void BindField(Control control, string propertyName, object dataSource, string dataMember, bool formattingEnabled = false, DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged)
        {
            // Remove existing bindings to enable rebinding
            for (int i = control.DataBindings.Count - 1; i >= 0; i--)
            {
                Binding binding = control.DataBindings[i];

                // Walking backwards keeps the remaining indices valid during removal; without the
                // removal, adding a second binding for the same property would throw.
                if (binding.PropertyName == propertyName)
                    control.DataBindings.Remove(binding);
            }

            control.DataBindings.Add(propertyName, dataSource, dataMember, formattingEnabled, dataSourceUpdateMode);
        }
    }
}
