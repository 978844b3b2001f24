/*
 * Describes an internal data model tied to a file. It has a name with a file name prefix, setup of
 * its file information from a location, and a location expressed relative to a reference path. It
 * also carries a PropertyChanged event together with a public method that takes a property name.
 */
using System.ComponentModel;

namespace BRALADOR.Models.Interfaces
{
    /// <summary>
    /// Interface for datacontainer like <see cref="Project"/> and <see cref="CommInterface"/>.
    /// </summary>
    interface IModel
    {
        #region Properties
        /// <summary>
        /// Gets or sets the prefix of file name.
        /// </summary>
        /// <value>The file name prefix.</value>
        string Prefix { get; set; }

        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        /// <value>The file name.</value>
        string Name { get; set; }
        #endregion

        #region Methods
        void InitializeFileInfo(string location);

        string GetRelativeLocation(string referenceLocation);
        #endregion

        #region IModifyable interface

        event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged(string propertyName);
        #endregion
    }
}
