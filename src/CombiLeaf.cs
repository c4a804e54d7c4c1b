/*
 * Holds one leaf's data. Name, hierarchy and detector type are fixed by the constructor, while
 * qualified name and level are written later through setters, and description, URL and Tag by
 * whoever holds the leaf. The class checks none of these values, and in the tests GetItem reports
 * them back.
 */
using OpcServerFramework;

namespace OpcServerFrameworkImpl
{
    /// <summary>
    /// Tree leaf: one detector of a detector type. Its parent node sets the qualified name and,
    /// in PrepareNamespace, the level.
    /// </summary>
    internal class CombiLeaf : ICombiLeaf
    {
        private string _Name;
        /// <summary>
        /// Stays 0 until set; the tests read 1 for the leaves under Floor1 and 0 for Panel on the
        /// root.
        /// </summary>
        private int _Level;

        private string _QualifiedName;
        private Hierarchy _Hierarchy;
        private IDetectorType _DetectorType;
        /// <summary>
        /// Starts empty rather than null, so a leaf never given a description or URL, such as
        /// Errors, still holds a string.
        /// </summary>
        private string _Description = string.Empty;
        private string _UrlTargetDevice = string.Empty;

        /// <summary>
        /// Not read by this class; TestImplementation keeps the last received command here.
        /// </summary>
        private object _Tag;

        public CombiLeaf(string name, Hierarchy hierarchy, IDetectorType detectorType)
        {
            _Name = name;
            _Hierarchy = hierarchy;
            _DetectorType = detectorType;
        }

        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        #region ICombiLeaf implementation

        public string Name
        {
            get { return _Name; }
        }

        public string QualifiedName
        {
            get { return _QualifiedName; }
            set { _QualifiedName = value; }
        }

        public Hierarchy Hierarchy
        {
            get { return _Hierarchy; }
        }

        public IDetectorType DetectorType
        {
            get { return _DetectorType; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public string UrlTargetDevice
        {
            get { return _UrlTargetDevice; }
            set { _UrlTargetDevice = value; }
        }

        #endregion ICombiLeaf implementation

        #region ICombiItem implementation

        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }

        #endregion ICombiItem implementation
    }
}
