/*
 * Holds the formatting state while a receipt node tree is walked. It keeps the named fonts and sub
 * nodes declared by open parent nodes, plus stacks of open tables, fonts and margins whose tops
 * are the Current properties. AddNode is called when a node is entered and RemoveNode when it is
 * left, and the two must pair in nesting order, because every removal pops a stack only when the
 * removed item is on top. Font and table changes go through virtual hooks, so derived contexts can
 * recompute their layout values after the base state changes.
 */
using SelneRia.POS.Receipt.Framework.ReceiptNode;
using SelneRia.POS.Receipt.Models.ReceiptNode;
using System.Collections.Generic;
using System.Linq;

namespace SelneRia.POS.Receipt.Printers
{
  public class PrintContext
  {
    public const string PageNumberChar = "\\p";
    public const string PageTotalChar = "\\t";
    private List<SubNode> subNodes;
    private List<FontNode> fontNodes;
    private Stack<TableNode> tables;
    private Stack<FontNode> fonts;
    private Stack<MarginNode> margins;

    public List<SubNode> SubNodes => this.subNodes ?? (this.subNodes = new List<SubNode>());

    public List<FontNode> FontNodes => this.fontNodes ?? (this.fontNodes = new List<FontNode>());

    public Stack<FontNode> Fonts => this.fonts ?? (this.fonts = new Stack<FontNode>());

    public FontNode CurrentFont { get; set; }

    public Stack<TableNode> Tables => this.tables ?? (this.tables = new Stack<TableNode>());

    public TableNode CurrentTable { get; set; }

    public Stack<MarginNode> Margins => this.margins ?? (this.margins = new Stack<MarginNode>());

    public MarginNode CurrentMargin { get; set; }

    public bool IsGift { get; set; }

    public bool IsWAMEnable { get; set; }

    public bool PrintDuplicate { get; set; }

    public void AddNode(SelneRia.POS.Receipt.Framework.Models.ReceiptNode.INode node)
    {
      if (node is MarginNode)
      {
        this.AddMargin(node as MarginNode);
      }
      else
      {
        // A node that carries its own margin values gets a new MarginNode pushed for it, and
        // RemoveNode pops it again through CurrentMargin.
        if (node is IMarginSupported marginSupported)
        {
          MarginNode node1 = new MarginNode()
          {
            Top = marginSupported.Top,
            Bottom = marginSupported.Bottom,
            Left = marginSupported.Left,
            Right = marginSupported.Right
          };
          this.AddMargin(node1);
        }
        // The node's own font is resolved before its children's font definitions are registered
        // below, so it can only use fonts already declared by an enclosing node.
        if (node is SelneRia.POS.Receipt.Framework.Models.ReceiptNode.IFontCustomable fontCustomable && !string.IsNullOrEmpty(fontCustomable.Font))
          this.ApplyFont(fontCustomable.Font);
        if (!(node is SelneRia.POS.Receipt.Framework.Models.ReceiptNode.IParentNode parentNode))
          return;
        this.AddSubs(parentNode.Children);
        this.AddFonts(parentNode.Children);
        if (node is TableNode)
          this.AddTable(node as TableNode);
        else if (node is RootNode)
        {
          RootNode rootNode = node as RootNode;
          // The root applies its default font only after its child fonts are registered, so its
          // own font definitions can be matched.
          this.ApplyFont(string.Empty);
          if (rootNode.Margin == null)
            return;
          this.AddMargin(rootNode.Margin);
        }
      }
    }

    public void RemoveNode(SelneRia.POS.Receipt.Framework.Models.ReceiptNode.INode node)
    {
      // Pops the margin that AddNode created for this node, but only while that margin is still on
      // top.
      if (node is IMarginSupported)
        this.RemoveMargin(this.CurrentMargin);
      if (!(node is SelneRia.POS.Receipt.Framework.Models.ReceiptNode.IParentNode parentNode))
        return;
      // A MARGIN child is popped only if it is current. If the last one is not current, or there
      // is none while a margin is current, nothing changes.
      this.RemoveMargin(parentNode.Children.LastOrDefault(o => o.NodeType == "MARGIN") as MarginNode);
      this.RemoveSubs(parentNode.Children);
      this.RemoveFonts(parentNode.Children);
      if (node is TableNode)
        this.RemoveTable(node as TableNode);
      // The node's own font is cleared last, after its children's font definitions are dropped.
      if (!(node is SelneRia.POS.Receipt.Framework.Models.ReceiptNode.IFontCustomable fontCustomable) || string.IsNullOrEmpty(fontCustomable.Font))
        return;
      this.ClearFont(fontCustomable.Font);
    }

    public void ApplyFont(string fontName)
    {
      // Resolution order is the exact name, then the first font with a blank name, then the first
      // font of any name. With no fonts registered, the call does nothing.
      FontNode font = this.FontNodes.FirstOrDefault(o => o.Name == fontName) ?? this.FontNodes.FirstOrDefault(o => string.IsNullOrWhiteSpace(o.Name)) ?? (this.FontNodes.Count > 0 ? this.FontNodes.First() : (FontNode) null);
      if (font == null)
        return;
      this.OnApplyFont(font);
    }

    public void ClearFont(string fontName)
    {
      // Pops only when the name, or the font ApplyFont resolved it to, matches the current font;
      // any other name leaves the stack as it is.
      FontNode font = this.FontNodes.FirstOrDefault(o => o.Name == fontName) ?? this.FontNodes.FirstOrDefault(o => string.IsNullOrWhiteSpace(o.Name)) ?? (this.FontNodes.Count > 0 ? this.FontNodes.First() : (FontNode) null);
      if (this.CurrentFont == null || fontName != this.CurrentFont.Name && (font == null || font.Name != this.CurrentFont.Name))
        return;
      this.OnClearFont();
    }

    /// <summary>
    /// Appends Sub node into printer context's SubNodes
    /// </summary>
    protected virtual void AddSubs(List<SelneRia.POS.Receipt.Framework.Models.ReceiptNode.INode> nodes)
    {
      foreach (SubNode node in nodes.OfType<SubNode>())
        this.SubNodes.Add(node);
    }

    /// <summary>
    /// Removes Sub node from printer context's SubNodes
    /// </summary>
    protected virtual void RemoveSubs(List<SelneRia.POS.Receipt.Framework.Models.ReceiptNode.INode> nodes)
    {
      foreach (SubNode node in nodes.OfType<SubNode>())
      {
        if (this.SubNodes.Contains(node))
          this.SubNodes.Remove(node);
      }
    }

    /// <summary>
    /// Appends Font node into printer context's FontNodes
    /// </summary>
    protected virtual void AddFonts(List<SelneRia.POS.Receipt.Framework.Models.ReceiptNode.INode> nodes)
    {
      foreach (FontNode node in nodes.OfType<FontNode>())
        this.FontNodes.Add(node);
    }

    /// <summary>
    /// Removes Font node from printer context's FontNodes
    /// </summary>
    protected virtual void RemoveFonts(List<SelneRia.POS.Receipt.Framework.Models.ReceiptNode.INode> nodes)
    {
      foreach (FontNode node in nodes.OfType<FontNode>())
      {
        if (this.FontNodes.Contains(node))
          this.FontNodes.Remove(node);
      }
    }

    /// <summary>
    /// Stacking Table node to printer context's stacked Tables collection.
    /// </summary>
    protected virtual void AddTable(TableNode node)
    {
      this.Tables.Push(node);
      this.CurrentTable = node;
    }

    /// <summary>
    /// Unloading Table node from printer context's stacked Tables collection.
    /// </summary>
    protected virtual void RemoveTable(TableNode node)
    {
      // A table that is not on top is ignored, so a removal out of nesting order leaves the stack
      // unchanged.
      if (node != this.CurrentTable)
        return;
      if (this.Tables.Count > 0)
        this.Tables.Pop();
      this.CurrentTable = this.Tables.Count <= 0 ? (TableNode) null : this.Tables.Peek();
    }

    /// <summary>
    /// Stacking Margin node to printer context's stacked Margins collection.
    /// </summary>
    protected virtual void AddMargin(MarginNode node)
    {
      // Unset Left and Right are inherited from the enclosing margin by writing into the passed
      // node itself. Top and Bottom are never inherited.
      if (this.CurrentMargin != null)
      {
        if (!node.Left.HasValue)
          node.Left = this.CurrentMargin.Left;
        if (!node.Right.HasValue)
          node.Right = this.CurrentMargin.Right;
      }
      this.Margins.Push(node);
      this.CurrentMargin = node;
    }

    /// <summary>
    /// Unloading Margin node from printer context's stacked Margins collection.
    /// </summary>
    protected virtual void RemoveMargin(MarginNode node)
    {
      // Uses the same top-only rule as RemoveTable.
      if (node != this.CurrentMargin)
        return;
      if (this.Margins.Count > 0)
        this.Margins.Pop();
      this.CurrentMargin = this.Margins.Count <= 0 ? (MarginNode) null : this.Margins.Peek();
    }

    /// <summary>
    /// Derived contexts call this base first, so CurrentFont is already updated when they
    /// recompute.
    /// </summary>
    protected virtual void OnApplyFont(FontNode font)
    {
      this.Fonts.Push(font);
      this.CurrentFont = font;
    }

    protected virtual void OnClearFont()
    {
      // After the pop, the enclosing font becomes current again, or null once the stack is empty.
      if (this.Fonts.Count > 0)
        this.Fonts.Pop();
      this.CurrentFont = this.Fonts.Count <= 0 ? (FontNode) null : this.Fonts.Peek();
    }
  }
}
