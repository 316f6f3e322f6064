#!/usr/bin/env python3
"""Turns the R.java that aapt writes into the C# Resource class of an Android part.
usage: aapt_resource.py R.java Resource.designer.cs Namespace [library]
A library part's ids are not constants: the app gives them their values when it loads the part."""
import re, sys

NAMES = {"attr": "Attribute", "id": "Id", "layout": "Layout", "string": "String", "drawable": "Drawable",
         "color": "Color", "dimen": "Dimension", "style": "Style", "menu": "Menu", "anim": "Animation",
         "mipmap": "Mipmap", "array": "Array", "styleable": "Styleable", "xml": "Xml", "raw": "Raw",
         "bool": "Boolean", "integer": "Integer", "font": "Font", "animator": "Animator"}

java, out, namespace = sys.argv[1:4]
id_kind = "static int" if sys.argv[4:] == ["library"] else "const int"
lines = ["// Made at build time from the part's Resources by aapt (tools/AndroidResources.targets).",
         f"namespace {namespace}", "{", "    public partial class Resource", "    {"]
for cls, body in re.findall(r"public static final class (\w+) \{(.*?)\n    \}", open(java).read(), re.S):
    lines.append(f"        public partial class {NAMES.get(cls, cls.capitalize())}")
    lines.append("        {")
    for kind, name, value in re.findall(r"public static final (int\[\]|int) (\w+)\s*=\s*(.*?);", body, re.S):
        if kind == "int":
            lines.append(f"            public {id_kind} {name} = {value.strip()};")
        else:
            lines.append(f"            public static readonly int[] {name} = new int[] {value.strip()};")
    lines.append("        }")
lines += ["    }", "}", ""]
open(out, "w").write("\n".join(lines))
