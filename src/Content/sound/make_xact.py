# Writes the blank placeholder XACT files beside this script: audio.xgs, Wave Bank.xwb, Sound Bank.xsb.
# One short silent wave; every cue below plays it. Only the fields MonoGame's XACT readers read.
# Run: python3 make_xact.py
import os
import struct

CUES = [
    "se_cut", "se_modez1", "se_modez3", "se_op1", "se_op2", "se_op3a", "se_op3b", "se_op4", "se_op5",
    "se_sp", "se_sp3", "se_sp5a", "se_sp5b", "se_taraifall", "se_tarai", "se_levelup", "se_sandfall",
    "se_fallmilk", "se_aircut", "se_star", "se_ok", "se_over", "vc_cut", "vc_cut2", "vc_cutz", "se_milk",
    "se_exp", "se_sisi", "vc_go", "se_clear", "se_sptitle", "se_sp2_2", "se_sp2_3", "se_sp2_4", "se_sp2_5",
    "se_spop2", "se_spop3", "se_spop5", "vc_title", "titlebgm", "mainbgm", "subbgm", "spbgm", "modezbgm",
]

CATEGORIES = ["Global", "Default", "Music"]
BANK_NAME = b"Wave Bank"
RATE = 22050
WAVE = bytes(RATE // 10 * 2)  # 0.1 s of 16-bit mono silence

here = os.path.dirname(os.path.abspath(__file__))


def write(name, data):
    with open(os.path.join(here, name), "wb") as f:
        f.write(data)


# audio.xgs: header, then the categories and their names (no variables, curves or effects).
names = b"".join(c.encode() + b"\0" for c in CATEGORIES)
cats_offset = 77
cat_names_offset = cats_offset + 10 * len(CATEGORIES)
xgs = b"XGSF" + struct.pack("<HHHIIB", 0, 42, 0, 0, 0, 0)
xgs += struct.pack("<HHHHHHH", len(CATEGORIES), 0, 0, 0, 0, 0, 0)
xgs += struct.pack("<11I", cats_offset, cat_names_offset, 0, 0, 0, 0, cat_names_offset, cat_names_offset + len(names), 0, 0, 0)
for c in CATEGORIES:
    # no instance limit, no fades, 0 dB, public; Music is background music
    xgs += struct.pack("<BHHBHBB", 0xFF, 0, 0, 0, 0, 0xB4, 3 if c == "Music" else 2)
xgs += names
write("audio.xgs", xgs)

# Wave Bank.xwb: version 46 header with five segments (bank data, entry metadata, -, -, wave data).
data_offset = 52
meta_offset = data_offset + 84
wave_offset = meta_offset + 24
xwb = b"WBND" + struct.pack("<ii", 46, 44)
xwb += struct.pack("<10i", data_offset, 84, meta_offset, 24, 0, 0, 0, 0, wave_offset, len(WAVE))
xwb += struct.pack("<ii64siii", 0, 1, BANK_NAME, 24, 0, 4)
# format: PCM (0), 1 channel, rate, block align 2, 16-bit
fmt = 0 | 1 << 2 | RATE << 5 | 2 << 23 | 1 << 31
xwb += struct.pack("<IIiiii", len(WAVE) // 2 << 4, fmt, 0, len(WAVE), 0, 0)
xwb += WAVE
write("Wave Bank.xwb", xwb)

# Sound Bank.xsb: header, wave bank name, cue names, simple cues, then two simple sounds
# (track 0 of wave bank 0): one in Default for the effects, one in Music for the *bgm cues.
cue_names = b"".join(c.encode() + b"\0" for c in CUES)
bank_names_offset = 74
cue_names_offset = bank_names_offset + 64
cues_offset = cue_names_offset + len(cue_names)
sounds_offset = cues_offset + 5 * len(CUES)
xsb = b"SDBK" + struct.pack("<HHHIIB", 0, 43, 0, 0, 0, 0)
xsb += struct.pack("<HHHHBHHH", len(CUES), 0, 0, len(CUES), 1, 2, len(cue_names), 0)
xsb += struct.pack("<10I", cues_offset, 0, cue_names_offset, 0, 0, 0, bank_names_offset, 0, 0, sounds_offset)
xsb += struct.pack("<64s", BANK_NAME)
xsb += cue_names
for c in CUES:
    xsb += struct.pack("<BI", 0, sounds_offset + (12 if c.endswith("bgm") else 0))
for category in (1, 2):
    xsb += struct.pack("<BHBhBHHB", 0, category, 0xB4, 0, 0, 0, 0, 0)
write("Sound Bank.xsb", xsb)
