-- Menu board texts, written by TelopAssistants from its lua/Main.lua template.
local telop = {
    TEXT1 = "%%TEXT1%%",
    TEXT2 = "%%TEXT2%%",
    TEXT3 = "%%TEXT3%%",
    TEXT4 = "%%TEXT4%%",
    TEXT5 = "%%TEXT5%%",
    NAME1 = "%%NAME1%%",
    NAME2 = "%%NAME2%%",
    NAME3 = "%%NAME3%%",
    NAME4 = "%%NAME4%%",
    NAME5 = "%%NAME5%%",
}

return telop
