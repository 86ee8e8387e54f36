#!/usr/bin/env python3
"""Writes FOLDER/Version.txt from the files under FOLDER (their MD5 and Size), keeping the
targetVersion and minVersion of the Version.txt already there."""
import hashlib
import json
import os
import sys

folder = sys.argv[1]
path = os.path.join(folder, "Version.txt")
old = json.load(open(path, encoding="utf-8")) if os.path.exists(path) else {}
files = {}
for base, _, names in os.walk(folder):
    for name in names:
        full = os.path.join(base, name)
        rel = os.path.relpath(full, folder).replace(os.sep, "/")
        if rel == "Version.txt":
            continue
        data = open(full, "rb").read()
        files[rel] = {"File": rel, "MD5": hashlib.md5(data).hexdigest(), "Size": len(data)}
config = {
    "targetVersion": old.get("targetVersion", "2021.01.05"),
    "minVersion": old.get("minVersion", "2020.12.19"),
    "FileInfoDict": dict(sorted(files.items())),
    "TotalSize": sum(f["Size"] for f in files.values()),
}
json.dump(config, open(path, "w", encoding="utf-8"), ensure_ascii=False, indent=1)
