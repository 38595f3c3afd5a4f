#!/usr/bin/env python3
"""Rewrites each part's left-out.props with the files that do not compile yet.

Entries whose reason starts with a compiler code (CS1234: ...) were found by this script and are
found anew on every run; entries with any other reason (a second copy, say) are kept as written.
Starts from every file in the build, builds, leaves out each file that has an error (with its first
error as the reason), and builds again until the build passes.
"""
import glob, os, re, subprocess, sys
from xml.sax.saxutils import escape

here = os.path.dirname(os.path.abspath(__file__))
root = os.path.dirname(here)
entry = re.compile(r'<(Compile|Page) Remove="\$\(MSBuildThisFileDirectory\)([^"]+)" />\s*<!-- (.*) -->')
auto = re.compile(r'^CS\d{4}: ')
error = re.compile(r'^(/[^(]+)\(\d+,\d+\): error (CS\d{4}): (.*?) \[')

def read():
    out = {}
    for p in sorted(glob.glob(os.path.join(root, '0*', 'left-out.props'))):
        part = os.path.basename(os.path.dirname(p))
        seen, found = set(), [m.groups() for m in entry.finditer(open(p).read())]
        hand = {(g[0], g[1]) for g in found if not auto.match(g[2])}
        out[part] = [g for g in found if (not auto.match(g[2]) or (g[0], g[1]) not in hand)
                     and (g[0], g[1]) not in seen and not seen.add((g[0], g[1]))]
    return out

def write(parts):
    for part, items in parts.items():
        lines = ''.join(f'    <{k} Remove="$(MSBuildThisFileDirectory){f}" /> <!-- {r} -->\n' for k, f, r in items)
        text = ('<Project>\n  <!-- Files of this part not yet in the build, each with why (Library/left-out.py). -->\n'
                f'  <ItemGroup>\n{lines}  </ItemGroup>\n</Project>\n')
        with open(os.path.join(root, part, 'left-out.props'), 'w') as f:
            f.write(text)

def build():
    r = subprocess.run(['dotnet', 'build', os.path.join(here, 'Library.csproj'), '--no-restore', '-nologo',
                        '-v:q', '-clp:NoSummary'], capture_output=True, text=True)
    return r.returncode, r.stdout + r.stderr

def main():
    subprocess.run(['dotnet', 'restore', os.path.join(here, 'Library.csproj'), '-v:q'], check=True)
    parts = read()
    for part in parts:
        parts[part] = [e for e in parts[part] if not auto.match(e[2])]
    while True:
        write(parts)
        code, out = build()
        found = {}
        for line in out.splitlines():
            m = error.match(line.strip())
            if not m:
                continue
            path, cs, msg = m.groups()
            rel = os.path.relpath(path, root)
            part = rel.split(os.sep)[0]
            if part not in parts:
                sys.exit(f'error outside the parts: {line}')
            found.setdefault((part, rel[len(part) + 1:]), f'{cs}: {escape(msg).replace("--", "-")}')
        if not found:
            if code != 0:
                sys.exit(out)
            break
        print(f'{len(found)} more files left out', flush=True)
        for (part, f), reason in sorted(found.items()):
            parts[part].append(('Page' if f.endswith('.xaml') else 'Compile', f, reason))
    total = sum(len(glob.glob(os.path.join(root, p, '**', '*.cs'), recursive=True)) for p in parts)
    out = sum(1 for v in parts.values() for k, f, r in v if k == 'Compile')
    print(f'in the build: {total - out} of {total} .cs files')

if __name__ == '__main__':
    main()
