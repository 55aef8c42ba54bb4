# Peripheral stand-ins: the TDIPERICON.DLL controller library (copied to that name by
# start.sh --peri) and the modem-line preload for Mono's serial ports on pseudo-terminals.
all: $(OUT)/tdipericon.so $(OUT)/libptyserial.so
$(OUT)/tdipericon.so: peri.c ; $(CC) $(CFLAGS) -shared -o $@ $<
$(OUT)/libptyserial.so: ptyserial.c ; $(CC) $(CFLAGS) -shared -o $@ $< -ldl
