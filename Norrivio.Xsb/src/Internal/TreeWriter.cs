/*
 * Builds a diff tree of TreeElement nodes through a fluent, stack-based API. BeginTreeNode pushes
 * a node and EndTreeNode pops it, and leaves attach to whichever node is on top. Every element is
 * also appended to PlainTreeElementsList. Each added leaf raises numberOfLeaves on all its
 * ancestors, which lets DeleteUnusedNodes prune nodes that never received a leaf. Assert overloads
 * add a leaf only for an empty value and only while every condition pushed by If holds.
 */
using Norrivio.Xsb.Internal.Model;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Norrivio.Xsb.Internal
{
    /// <summary>
    /// Writes a list of <see cref="TreeElement"/> that represent a tree recording nodes and leaves.
    /// Used for capturing and hierarchically storing structurized data when diffing.
    /// </summary>
    public class TreeWriter
    {
        /// <summary>
        /// Open nodes; the top one is the parent for every new leaf or node.
        /// </summary>
        private readonly Stack<TreeElement> _stack = new Stack<TreeElement>();
        /// <summary>
        /// Conditions pushed by If and popped by EndIf; all open conditions must hold.
        /// </summary>
        private readonly Stack<Func<bool>> _when = new Stack<Func<bool>>();
        private readonly IVisitorCallback _visitor;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeWriter"/> class.
        /// </summary>
        /// <param name="visitor"> The visitor.</param>
        public TreeWriter(IVisitorCallback visitor = null)
        {
            // The visitor is optional; without it every element gets declaration 0.
            _visitor = visitor;
            PlainTreeElementsList = new List<TreeElement>();
        }

        /// <summary>
        /// Null when no node is open.
        /// </summary>
        public TreeElement CurrentEntity
        {
            get { return _stack.Any() ? _stack.Peek() : null; }
        }

        /// <summary>
        /// The node most recently closed by EndTreeNode.
        /// </summary>
        public TreeElement LastEntity { get; private set; }
        /// <summary>
        /// Set whenever BeginTreeNode runs with an empty stack, so a second top-level node replaces
        /// the first as root.
        /// </summary>
        public TreeElement RootElement { get; private set; }
        public List<TreeElement> PlainTreeElementsList;

        /// <summary>
        /// Adds the path of the tree leaf (element) to indicate the block of different values.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="sType">Section type.</param>
        /// <returns>Returns itself.</returns>
        public TreeWriter AddTreeLeaf(string source, ТипРаздела sType = ТипРаздела.НеЗадан)
        {
            // A null source adds nothing. This method does not check If conditions itself; the
            // Assert overloads do that before calling it.
            if (source == null)
                return this;

            // A node must be open: the parent is dereferenced when the leaf is attached.
            var parent = CurrentEntity;
            // An unset section type inherits the parent's path; otherwise it is mapped, e.g.
            // Доходы becomes "/income".
            var element = new TreeElement
            {
                declaration = _visitor == null ? 0 : _visitor.CurrentDeclaration,
                sectionType = (sType == ТипРаздела.НеЗадан && parent != null) ? parent.sectionType : SectionType2Path(sType),
                source = source,
                isALeaf = true,
            };

            PlainTreeElementsList.Add(element);
            parent.AddElement(element);
            // Counts the new leaf once on the parent and once on each ancestor up to the root.
            SetNoOfLeavesInParentNodesRecousively(parent);

            return this;
        }

        /// <summary>
        /// Builds a leaf like AddTreeLeaf but has no null-source check, and returns the new element
        /// instead of the writer, which ends a fluent chain.
        /// </summary>
        public TreeElement AddAddressTreeLeaf(string source, ТипРаздела sType = ТипРаздела.НеЗадан)
        {
            var parent = CurrentEntity;
            var element = new TreeElement
            {
                declaration = _visitor == null ? 0 : _visitor.CurrentDeclaration,
                sectionType = (sType == ТипРаздела.НеЗадан && parent != null) ? parent.sectionType : SectionType2Path(sType),
                source = source,
                isALeaf = true,
            };

            PlainTreeElementsList.Add(element);
            parent.AddElement(element);
            SetNoOfLeavesInParentNodesRecousively(parent);

            return element;
        }


        public TreeWriter Assert(string source, decimal? value, ТипРаздела sType = ТипРаздела.НеЗадан)
        {
            // Conditions are checked first, so a false If suppresses the leaf even for an empty
            // value.
            if (!EnsureWhen()) return this;

            // Null and zero both count as missing: 0m adds a leaf, 5m adds nothing.
            if (value == null || value == 0)
                return AddTreeLeaf(source, sType);

            return this;
        }

        public TreeWriter Assert(string source, string value, ТипРаздела sType = ТипРаздела.НеЗадан)
        {
            if (!EnsureWhen()) return this;

            // Whitespace-only text counts as empty, e.g. "  " adds a leaf.
            if (value == null || string.IsNullOrWhiteSpace(value))
                return AddTreeLeaf(source, sType);

            return this;
        }

        public TreeWriter Assert(string source, DateTime? value, ТипРаздела sType = ТипРаздела.НеЗадан)
        {
            if (!EnsureWhen()) return this;

            // The default DateTime is treated the same as a missing date.
            if (value == null || value == default(DateTime))
                return AddTreeLeaf(source, sType);

            return this;
        }

        public TreeWriter Assert(string source, Пол? value, ТипРаздела sType = ТипРаздела.НеЗадан)
        {
            if (!EnsureWhen()) return this;

            if (value == null)
                return AddTreeLeaf(source, sType);

            return this;
        }

        /// <summary>
        /// For other types only null counts as missing.
        /// </summary>
        public TreeWriter Assert(string source, object value, ТипРаздела sType = ТипРаздела.НеЗадан)
        {
            if (!EnsureWhen()) return this;

            if (value == null)
                return AddTreeLeaf(source, sType);

            return this;
        }

        /// <summary>
        /// Opening a node ignores If conditions; the node is added to the flat list immediately,
        /// even if it later receives no leaves.
        /// </summary>
        public TreeWriter BeginTreeNode(string source, ТипРаздела sType = ТипРаздела.НеЗадан)
        {
            var parent = _stack.Any() ? _stack.Peek() : null;

            var node = new TreeElement
            {
                declaration = _visitor == null ? 0 : _visitor.CurrentDeclaration,
                sectionType = (sType == ТипРаздела.НеЗадан && parent != null) ? parent.sectionType : SectionType2Path(sType),
                source = source,
                isALeaf = false,
            };
            PlainTreeElementsList.Add(node);
            // With no open node the new node becomes a top-level root.
            parent?.AddElement(node);
            _stack.Push(node);

            if (parent == null) RootElement = node;

            return this;
        }

        /// <summary>
        /// Removes the most recent condition; each If needs a matching EndIf, and Pop on an empty
        /// stack throws InvalidOperationException.
        /// </summary>
        public TreeWriter EndIf()
        {
            _when.Pop();
            return this;
        }

        /// <summary>
        /// Closes the current node, so later leaves go to its parent.
        /// </summary>
        public TreeWriter EndTreeNode()
        {
            LastEntity = _stack.Pop();
            return this;
        }

        /// <summary>
        /// Runs arbitrary code inside the chain, e.g. a loop that adds several leaves.
        /// </summary>
        public TreeWriter Execute(Action action)
        {
            action();
            return this;
        }

        /// <summary>
        /// The predicate is stored, not evaluated here; it runs on every later Assert, so it sees
        /// the state at that moment.
        /// </summary>
        public TreeWriter If(Func<bool> predicate)
        {
            _when.Push(predicate);
            return this;
        }

        private bool EnsureWhen()
        {
            // True when no condition is open; otherwise every stacked predicate is re-evaluated.
            return _when.All(predicate => predicate());
        }

        public void DeleteUnusedNodes()
        {
            // Iterates a snapshot because RemoveElement changes PlainTreeElementsList. A node with
            // zero leaves has none below it, so removing it leaves ancestor counts unchanged.
            foreach (var node in PlainTreeElementsList.ToList().Where(t => !t.isALeaf && t.numberOfLeaves == 0))
            { 
                RemoveElement(node);
            }
        }

        /// <summary>
        /// Detaches the element from its parent and from the flat list. The element keeps its own
        /// parent reference, which is used for the count update below.
        /// </summary>
        public void RemoveElement(TreeElement treeElement)
        {
            if (treeElement.parent != null)
                treeElement.parent.items.Remove(treeElement);

            PlainTreeElementsList.Remove(treeElement);
            // Lowers ancestor counts by the number of leaves in the removed subtree.
            var removedLeaves = treeElement.isALeaf ? 1 : treeElement.numberOfLeaves;
            // Each pass walks from the old parent to the root; a subtree holding 3 leaves takes 3
            // passes, so every ancestor drops by 3.
            for (var i = 0; i < removedLeaves; i++)
                ReduceNoOfLeavesInParentNodesRecousively(treeElement.parent);
        }

        /// <summary>
        /// Walks up to the root adding one per level: a leaf under A under Root leaves A=1 and
        /// Root=1.
        /// </summary>
        public void SetNoOfLeavesInParentNodesRecousively(TreeElement parentNode)
        {
            if (parentNode == null) 
                return;
            
            parentNode.numberOfLeaves += 1;

            if (parentNode.parent != null)
                SetNoOfLeavesInParentNodesRecousively(parentNode.parent);
        }

        /// <summary>
        /// Mirror of the increment: subtracts one from this node and from each ancestor.
        /// </summary>
        public void ReduceNoOfLeavesInParentNodesRecousively(TreeElement parentNode)
        {
            if (parentNode == null)
                return;
            
            parentNode.numberOfLeaves -= 1;
            
            if (parentNode.parent != null)
                ReduceNoOfLeavesInParentNodesRecousively(parentNode.parent);
        }

        /// <summary>
        /// Maps a section type to its path segment; НеЗадан and any unlisted value give an empty
        /// string.
        /// </summary>
        private string SectionType2Path(ТипРаздела sType)
        {
            switch (sType)
            {
                case ТипРаздела.ТитульныйЛист: return "/info";
                case ТипРаздела.Доходы: return "/income";
                case ТипРаздела.Расходы: return "/expenses";
                case ТипРаздела.Имущество: return "/property";
                case ТипРаздела.НедвижимоеИмущество: return "/realEstate";
                case ТипРаздела.ТранспортныеСредства: return "/vehicles";
                case ТипРаздела.Цифровые_финансовые_активы_цифровые_права: return "/digitalAssets";
                case ТипРаздела.Утилитарные_цифровые_права: return "/digitalRights";
                case ТипРаздела.Цифровая_валюта: return "/cryptocurrency";
                case ТипРаздела.СведенияОСчетахВБанкахИИныхКредитныхОрганизациях: return "/bankAccounts";
                case ТипРаздела.СведенияОЦенныхБумагах: return "/securities";
                case ТипРаздела.АкцииИИноеУчастиеВКоммерческихОрганизацияхИФондах: return "/stocks";
                case ТипРаздела.ИныеЦенныеБумаги: return "/otherSecurities";
                case ТипРаздела.СведенияОбОбязательствахИмущественногоХарактера: return "/propertyObligations";
                case ТипРаздела.ОбъектыНедвижимогоИмуществаНаходящиесяВПользовании: return "/realEstateInUse";
                case ТипРаздела.СрочныеОбязательстваФинансовогоХарактера: return "/financialObligations";
                case ТипРаздела.Приложение: return "/appendix";
                case ТипРаздела.Подарки: return "/gratuitousDeals";
                case ТипРаздела.НеЗадан: return "";
                default: return "";
            }
        }
    }
}
