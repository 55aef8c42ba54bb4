# Memory and slide-file stand-ins: kernel32's Global* calls (App.config maps them to
# libwinmem.so) and the slide reader/writer under the names Form1_Load probes for.
all: $(OUT)/libwinmem.so $(OUT)/NDPRead.DLL $(OUT)/NDPWrite.DLL
$(OUT)/libwinmem.so: winmem.c ; $(CC) $(CFLAGS) -shared -o $@ $< -lpthread
$(OUT)/NDPRead.DLL: ndp.c ; $(CC) $(CFLAGS) -shared -o $@ $<
$(OUT)/NDPWrite.DLL: ndp.c ; $(CC) $(CFLAGS) -DNDP_WRITE -shared -o $@ $<
