/*
 * Builds the item tree: each node owns child nodes and leaves keyed by name, and gives each child
 * a dot-joined qualified name when it is created. FillNameSpace later walks the tree depth first,
 * stamps each item with its depth and puts all items into one list sorted by qualified name. That
 * list lets items be found by full name or by position. A node with a null or empty QualifiedName
 * acts as the root, so its children's qualified names are their plain names.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using OpcServerFramework;

namespace OpcServerFrameworkImpl
{
    internal class CombiNode : ICombiNode
    {
        private string _Name;
        private int _Level;

        /// <summary>
        /// Set by the parent at creation and not recomputed afterwards. Children copy it into their
        /// own names at the moment they are created.
        /// </summary>
        private string _QualifiedName;

        private object _Tag;

        /// <summary>
        /// Names are unique across both lists, because ValidateName checks both before either Add.
        /// </summary>
        SortedList<string, ICombiLeaf> _Leaves = new SortedList<string, ICombiLeaf>();
        SortedList<string, ICombiNode> _Nodes = new SortedList<string, ICombiNode>();

        public CombiNode(string name)
        {
            _Name = name;
         }

        /// <summary>
        /// Stays 0 until FillNameSpace assigns the depth.
        /// </summary>
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        #region ICombiNode implementation

        public string Name
        {
            get { return _Name; }
        }

        public string QualifiedName
        {
            get { return _QualifiedName; }
            set { _QualifiedName = value; }
        }

        /// <summary>
        /// Returns the first reason the name is rejected, or null when it may be used. The checks
        /// run in the order existing node, existing leaf, '.', then '#', so a name breaking several
        /// rules reports only the first. A null name makes ContainsKey throw ArgumentNullException.
        /// </summary>
        private string ValidateName(string name)
        {
            if (_Nodes.ContainsKey(name))
            {
                return string.Format("The name '{0}' already exists as node !", name);
            } else if(_Leaves.ContainsKey(name))
            {
                return string.Format("The name '{0}' already exists as leaf !", name);
            }
            else if(name.Contains('.'))
            {
                return string.Format("The name '{0}' contains the tree delimiter ('.') !", name);
            }
            else if (name.Contains("#"))
            {
                return string.Format("The name '{0}' contains the property delimiter ('#') !", name);
            }
            
            return null;
        }

        public ICombiLeaf CreateNewLeaf(IDetectorType detectorType, string name, Hierarchy hierarchy)
        {
            string result = ValidateName(name);
            CombiLeaf leaf = null;
            if (result == null)
            {
                leaf = new CombiLeaf(name, hierarchy, detectorType);
                // Example: under a node whose qualified name is 'A.B', the leaf 'C' becomes
                // 'A.B.C'. Under the root it is just 'C'.
                if (string.IsNullOrEmpty(_QualifiedName))
                {
                    leaf.QualifiedName = name;
                }
                else
                {
                    leaf.QualifiedName = string.Format("{0}.{1}", _QualifiedName, name);
                }
                _Leaves.Add(name, leaf);

            }
            else
            {
                throw new ArgumentException(string.Format("Node: '{0}' | Could not create new leaf, reason: {1}", 
                                            QualifiedName, result));
            }
            return leaf;
        }

        public ICombiNode CreateNewNode(string name)
        {
            CombiNode node = null;
            string result = ValidateName(name);
            if (result == null)
            {
                node = new CombiNode(name);
                if (string.IsNullOrEmpty(_QualifiedName))
                {
                    node.QualifiedName = name;
                }
                else
                {
                    node.QualifiedName = string.Format("{0}.{1}", _QualifiedName, name);
                }
                _Nodes.Add(name, node);
            }
            else
            {
                throw new ArgumentException(string.Format("Node: '{0}' | Could not create new node, reason: {1}", QualifiedName, result));
            }
            return node;       
        }

        public int NbLeaves
        {
            get { return _Leaves.Count; }
        }

        public int NbNodes
        {
            get { return _Nodes.Count; }
        }

        public ICombiLeaf GetLeaf(int index)
        {
            // Keys are in sorted name order, and an index outside 0..NbLeaves-1 throws
            // ArgumentOutOfRangeException.
            string name = _Leaves.Keys[index];
            if (name != null)
            {
                return _Leaves[name];
            }
            return null;
        }

        public ICombiNode GetNode(int index)
        {
            string name = _Nodes.Keys[index];
            if (name != null)
            {
                return _Nodes[name];
            }
            return null;          
        }

        public ICombiLeaf GetLeaf(string name)
        {
            ICombiLeaf leaf = null;
            // TryGetValue leaves the default on a miss, so a missing name gives null.
            if (!_Leaves.TryGetValue(name, out leaf))
            {
                leaf = null;
            }
            return leaf;
        }

        public ICombiNode GetNode(string name)
        {
            ICombiNode node = null;
            if (!_Nodes.TryGetValue(name, out node))
            {
                node = null;
            }
            return node;   
        }
     
        /// <summary>
        /// Each node of a level is added and then followed by its whole subtree, and a level's
        /// leaves come after its nodes. Items at the given level are the direct children of the
        /// node this is called on. Add throws on a qualified name already in space, so filling the
        /// same list twice fails.
        /// </summary>
        public void FillNameSpace(SortedList<string, object> space, int level)
        {
            foreach(ICombiNode item in _Nodes.Values)
            {
                CombiNode node = item as CombiNode;
                node.Level = level;
                space.Add(node.QualifiedName, node);
                node.FillNameSpace(space, level + 1);
            }

            foreach (ICombiLeaf item in _Leaves.Values)
            {
                CombiLeaf leaf = item as CombiLeaf;
                leaf.Level = level;
                space.Add(leaf.QualifiedName, leaf);
            }
        }

        #endregion ICombiNode implementation

        #region ICombiItem implementation

        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }

        #endregion ICombiItem implementation
    }
}
