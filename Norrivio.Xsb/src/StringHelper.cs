/*
 * StringBuilder extensions that append values only when they are not null or whitespace,
 * optionally with a separator once the builder already holds text. BeginOptional and EndOptional
 * work as a pair: BeginOptional returns a fresh child builder, recorded in a per-thread map
 * against its parent and delimiters. EndOptional, called on that child, removes the record and
 * appends the child's trimmed text to the parent, wrapped in the delimiters, but only if it is not
 * blank. Both calls must run on the same thread, because each thread sees its own map.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Norrivio.Xsb {
  internal static class StringHelper {
    /// <summary>
    /// ThreadStatic gives every thread its own map, which the getter below creates on first use in
    /// that thread.
    /// </summary>
    [ThreadStatic]
    private static IDictionary<StringBuilder, ScopeEntry> _scopeEntries;

    private static IDictionary<StringBuilder, ScopeEntry> ScopeEntries => _scopeEntries ?? (_scopeEntries = new ConcurrentDictionary<StringBuilder, ScopeEntry>());


    public static StringBuilder CreateBuilder()
      => new StringBuilder();

    public static StringBuilder AppendIfNotEmpty(this StringBuilder builder, string value) {
      if (!string.IsNullOrWhiteSpace(value)) {
        builder.Append(value);
      }

      return builder;
    }

    public static StringBuilder AppendIfNotEmpty(this StringBuilder builder, string separator, string value) {
      if (!string.IsNullOrWhiteSpace(value)) {
        // The separator is skipped while the builder is empty, so appending "a" then "b" with ", "
        // yields "a, b" with no leading separator.
        if (builder.Length > 0 && separator != null) { builder.Append(separator); }
        builder.Append(value);
      }

      return builder;
    }

    public static StringBuilder AppendFormatIfNotEmpty(this StringBuilder builder, string format, string value) {
      if (!string.IsNullOrWhiteSpace(value)) {
        builder.AppendFormat(format, value);
      }

      return builder;
    }

    public static StringBuilder AppendFormatIfNotEmpty(this StringBuilder builder, string separator, string format,
      string value) {
      if (!string.IsNullOrWhiteSpace(value)) {
        if (builder.Length > 0 && separator != null) { builder.Append(separator); }
        builder.AppendFormat(format, value);
      }

      return builder;
    }

    public static StringBuilder AppendWrapped(this StringBuilder builder, string separator, string format,
      params string[] values) {
      // Blank values are dropped before joining: separator ", ", format "({0})" and values "a", "
      // ", "b" give "(a, b)", and nothing is appended when every value is blank.
      var notEmptyValues = values.Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
      if (notEmptyValues.Count == 0)
        return builder;

      builder.AppendFormat(format, string.Join(separator, notEmptyValues));
      return builder;
    }

    public static StringBuilder AppendIf(this StringBuilder builder, Func<bool> predicate, string value) {
      if (predicate()) {
        if (!string.IsNullOrWhiteSpace(value)) {
          builder.Append(value);
        }
      }

      return builder;
    }

    public static StringBuilder BeginOptional(this StringBuilder builder, string begin, string end) {
      var current = new StringBuilder();
      ScopeEntries.Add(current, new ScopeEntry(builder, begin, end));

      return current;
    }

    public static StringBuilder EndOptional(this StringBuilder builder) {
      // Throws KeyNotFoundException unless this builder was returned by BeginOptional on the
      // current thread and has not already been closed.
      var entry = ScopeEntries[builder];

      ScopeEntries.Remove(builder);

      var optional = builder.ToString().Trim();

      if (!string.IsNullOrWhiteSpace(optional)) {
        entry.ParentBuilder.Append($"{entry.Begin}{optional}{entry.End}");
      }

      return entry.ParentBuilder;
    }

    private struct ScopeEntry {
      public ScopeEntry(StringBuilder parentBuilder, string begin, string end) {
        ParentBuilder = parentBuilder;
        Begin = begin;
        End = end;
      }

      public StringBuilder ParentBuilder { get; }
      public string Begin { get; }
      public string End { get; }
    }
  }
}
