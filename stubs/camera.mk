# Camera stand-in: the camera maker's C API under the file name the program's DllImport uses.
all: $(OUT)/dcamapi.dll
$(OUT)/dcamapi.dll: camera.c ; $(CC) $(CFLAGS) -shared -o $@ $< -lm -lpthread
