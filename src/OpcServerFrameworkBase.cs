using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Bis;
using Bis.Core;

using OpcServerFramework;

namespace OpcServerFrameworkImpl
{
    /// <summary>
    /// this class should be the base for each objecttype which need access to the OPC Fw
    /// for some operations functionality is already implemented within
    /// the implementation class for the OPC framework must inherit from this class
    /// </summary>
    public abstract class OpcServerFrameworkBase : IOpcServerFramework, IDisposable
    {
        #region DELEGATES

        /// <summary>
        /// Those Event Handlers are defined in imp assembly, but the implementation is defined in the UNT StoryLogica !!!
        /// </summary>

        public delegate void WriteStringToDaItemHandler(string itemName, string itemValue);
        
        /// <summary>
        /// Static, so one handler serves every instance. Writes are silently dropped until
        /// SetEventHandler is called.
        /// </summary>
        private static WriteStringToDaItemHandler _writeStringToDaItemHandler;

        #endregion DELEGATES  

        private ICmdItem _CmdItem;
        private static IOpcServerFramework _OpcServerFrameworkImplementation;

        #region ABSTRACT METHODS

        /// <summary>
        /// Gets the server definitions.
        /// access to data that every object type has to specify
        /// </summary>
        /// <returns></returns>
        public abstract IOpcServerFrameworkDefinitions GetDefinitions();

        /// <summary>
        /// each implementation has at least to deliver one detector type for signals about errors
        /// </summary>
        /// <returns></returns>
        public abstract string GetErrorDetectorTypeName();
        
        /// <summary>
        /// Creates the items.
        /// Needed to create Address Space
        /// </summary>
        public abstract void CreateItems();

        /// <summary>
        /// Creates the event space.
        /// </summary>
        public abstract void CreateEventSpace();

        /// <summary>
        /// Creates the detector types.
        /// </summary>
        public abstract void CreateDetectorTypes();

        /// <summary>
        /// Called when [start].
        /// Initialize Implementation
        /// </summary>
        public abstract void OnStart();

        /// <summary>
        /// Called when [stop].
        /// </summary>
        public abstract void OnStop();

        /// <summary>
        /// Implemented by the plug-in to run a command the host sends for an address in the tree.
        /// </summary>
        public abstract void OnCommandReceived(ICombiItem address, ICommand command);

        #endregion ABSTRACT METHODS

        #region PUBLIC METHODS

        /// <summary>
        /// Call this function in StoryLogikActivation in order for the implementation software to be able to call the UNT by an event handler
        /// </summary>
        /// <param name="handler"></param>
        public static void SetEventHandler(WriteStringToDaItemHandler handler)
        {
            _writeStringToDaItemHandler = handler;
        }

        public void WriteStringToDaItem(string itemName, string itemValue)
        {
            // With no handler registered the write is ignored and no error is raised.
            if(_writeStringToDaItemHandler != null)
                _writeStringToDaItemHandler(itemName, itemValue);
        }

        /// <summary>
        /// Gets the combi parent.
        /// </summary>
        /// <value>The combi parent.</value>
        public ICombiNode CombiNode
        {
            get { return _CombiNode; }
        }

        #endregion PUBLIC METHODS

        /// <summary>
        /// The unnamed root. Its empty qualified name makes first-level children take their bare
        /// name as qualified name.
        /// </summary>
        private CombiNode _CombiNode = new CombiNode(string.Empty);
        /// <summary>
        /// Category ids start at 1 and grow by one for each category, so an id is never reused.
        /// </summary>
        private int _CurrentCategoryId = 1;
        private SortedList<int, IAeCategory> _AeCategories = new SortedList<int, IAeCategory>();
        /// <summary>
        /// Detector types keyed by Identifier. The error detector type (5001) is always present.
        /// </summary>
        private SortedList<int, IDetectorType> _DetectorTypes = new SortedList<int, IDetectorType>();
        /// <summary>
        /// Flat map from qualified name to node or leaf, filled by PrepareNamespace. Index order is
        /// alphabetical by qualified name.
        /// </summary>
        private SortedList<string, object> _Space = new SortedList<string, object>();

        public OpcServerFrameworkBase()
        {
            _CmdItem = new CmdItem(this);
            IDetectorType errorDetectorType = new ErrorDetectorType(GetErrorDetectorTypeName());
            _DetectorTypes.Add(errorDetectorType.Identifier, errorDetectorType);
        }

        public ICmdItem CmdItem
        {
            get { return _CmdItem; }
        }

        /// <summary>
        /// Scans every DLL next to this assembly for a public subclass of this base and keeps the
        /// first one found. Returns false and logs when none is found.
        /// </summary>
        public static bool InitOpcServerFrameworkImplementation()
        {
            bool retval = false;
            FileInfo currentAssemblyInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
            FileInfo[] assemblyInfos = currentAssemblyInfo.Directory.GetFiles("*.dll");

            foreach (FileInfo assemblyInfo in assemblyInfos)
            {
                try
                {
                    Assembly assembly = Assembly.LoadFile(assemblyInfo.FullName);

                    Type[] exportedTypes = assembly.GetExportedTypes();
                    // This is reset for each assembly, so a second type in the same assembly is
                    // told apart from a type in a further assembly.
                    bool foundInAssembly = false;

                    foreach (Type exportedType in exportedTypes)
                    {
                        if (exportedType.IsSubclassOf(typeof(OpcServerFrameworkBase)) && !exportedType.IsAbstract)
                        {
                            ConstructorInfo[] info = exportedType.GetConstructors();
                            // Invokes the first public constructor with no arguments, so that
                            // constructor must take no parameters. The base constructor creates
                            // the CmdItem.
                            OpcServerFrameworkBase implementation = info[0].Invoke(null) as OpcServerFrameworkBase;

                            if (implementation == null)
                            {
                                // A null result only leaves this assembly's type loop. The scan
                                // continues with the next DLL.
                                break;
                            }

                            if (! foundInAssembly)
                            {
                                BisLogger.Instance.WriteNormal("Opc Server implementation found (the type '{0}' redefines the abstract class  'OpcServerFrameworkBase') '{1}' ",
                                                               exportedType.ToString(), assemblyInfo.FullName);
                                foundInAssembly = true;
                                if (retval == false)
                                {
                                    retval = true;
                                    // Only the first instance is kept. The scan goes on through
                                    // this assembly's types and the later DLLs to find a further one.
                                    _OpcServerFrameworkImplementation = implementation;
                                    continue;
                                }

                                BisLogger.Instance.WriteError("Several assemblies contain a type redefining the abstract class  'OpcServerFrameworkBase' ");
                                return false;
                            }

                            BisLogger.Instance.WriteError("The Assembly '{0}' contains a further type '{1}' redefining the abstract class  'OpcServerFrameworkBase'",
                                                          assemblyInfo.FullName, exportedType.ToString());
                            return false;
                        }
                    }
                }
                catch (BadImageFormatException)
                {
                    /* not a .NET assembly, nothing to do*/
                }
                catch (Exception exception)
                {
                    // Load or type-export failures for one DLL are logged as warnings and the scan
                    // continues.
                    BisLogger.Instance.WriteWarning("The dll '{0}' could not be analysed: {1} !", assemblyInfo.FullName, exception.Message);
                }
            }

            if (!retval)
            {
                BisLogger.Instance.WriteError("No assembly implementing the abstract class '{0}' found in the directory '{1}' "
                                              , typeof(OpcServerFrameworkBase), currentAssemblyInfo.DirectoryName);
                return false;
            }
            return true;
        }

        public static IOpcServerFramework OpcServerFrameworkImplementation
        {
            get { return _OpcServerFrameworkImplementation; }
        }

        /// <summary>
        /// Throws if no implementation was found, because the static field is then null.
        /// </summary>
        public static void OnShutdown()
        {
            // close the implementation 
            ((IDisposable)_OpcServerFrameworkImplementation).Dispose();            
        }

        public IAeCategory CreateNewCategory(string name)
        {
            // Category names are not checked, so duplicate names are allowed and
            // GetCategory(string) returns the one with the lowest id.
            IAeCategory category = new AeCategory(_CurrentCategoryId, name);
            _AeCategories.Add(_CurrentCategoryId, category);
            ++_CurrentCategoryId;
            return category;
        }

        public IAeCategory GetCategory(string name)
        {
            IAeCategory retval = null;
            foreach (IAeCategory category in _AeCategories.Values)
            {
                if (category.Name == name )
                {
                    retval = category;
                    break;
                }
            }
            return retval;
        }

        public IDetectorType CreateNewDetectorType(int identifier, string name)
        {
            // An identifier already in use, 5001 included, makes SortedList.Add throw.
            IDetectorType detectorType = new DetectorType(identifier, name);
            _DetectorTypes.Add(identifier, detectorType);
            return detectorType;
        }

        public IDetectorType GetDetectorType(string name)
        {
            IDetectorType retval = null;
            foreach (IDetectorType detectorType in _DetectorTypes.Values)
            {
                if (detectorType.Name == name)
                {
                    retval = detectorType;
                    break;
                }
            }
            return retval;
        }

        public ICombiItem FindItem(string qualifiedName)
        {
            ICombiItem retval = null;

            // A null name would make Contains throw, so it is guarded here. An unknown name
            // returns null.
            if (qualifiedName != null && _Space.Keys.Contains(qualifiedName))
            {
                return _Space[qualifiedName] as ICombiItem;
            }
            return retval;
        }

        /// <summary>
        /// Must run after CreateItems and only once. A second call adds the same qualified names
        /// again and SortedList throws. Returns the item count for indexing GetItem.
        /// </summary>
        public int PrepareNamespace()
        {
            int level = 0;
            // Level 0 is given to the root's direct children. The root itself is not added to the
            // space.
            _CombiNode.FillNameSpace(_Space, level);
            return _Space.Count;
        }

        /// <summary>
        /// Only the out values for the item's kind are written. For a node the detector type,
        /// hierarchy, url and description keep the caller's values.
        /// </summary>
        public void GetItem(int index,
                            ref bool isNode, ref int detectorType, ref Hierarchy hierarchy,
                            ref string name, ref int level, ref string urlTargetDevice,
                            ref string description)
        {
            object item = _Space.Values[index];

            if (item is ICombiNode)
            {
                CombiNode node = item as CombiNode;
                isNode = true;
                name = node.Name;
                level = node.Level;
            }
            else
            {
                CombiLeaf leaf = item as CombiLeaf;
                isNode = false;
                name = leaf.Name;
                description = leaf.Description;
                urlTargetDevice = leaf.UrlTargetDevice;              
                detectorType = leaf.DetectorType.Identifier;
                hierarchy = leaf.Hierarchy;
                level = leaf.Level;
            }
        }

        public int NbDetectorTypes
        {
            get { return _DetectorTypes.Count; }
        }

        public IDetectorType GetDetectorType(int index)
        {
            // Index is a position in id order, not an id.
            return _DetectorTypes.Values[index];
        }

        public int NbAeCategories
        {
            get { return _AeCategories.Count; }
        }

        public IAeCategory GetCategory(int index)
        {
            // Index is a position in id order, not an id. With categories 1, 2, 3, index 0 gives
            // id 1.
            int id = _AeCategories.Keys[index];
            return _AeCategories[id];
        }

        public IAeAttributeDefinition GetAttribute(int categoryId, int attributeIndex)
        {
            // Here categoryId is an id, not a position. An unknown id throws KeyNotFoundException.
            AeCategory aeCategory = _AeCategories[categoryId] as AeCategory;
            return aeCategory.GetAttribute(attributeIndex);
        }

        public int GetnumberAttributes(int categoryId)
        {
            AeCategory aeCategory = _AeCategories[categoryId] as AeCategory;
            return aeCategory.NbAttributes;
        }

        #region IDisposable Members

        public void Dispose()
        {
        }

        public virtual int Test()
        {
            return 0;
        }

        #endregion

    }
}
